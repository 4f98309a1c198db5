/*
 * Draws a top-down minimap of the fielders and the ball. Awake collects the child Images, taking
 * the last as the ball and the rest as fielder markers. Setup subscribes SetField to the fielder
 * parent's field-logic and field-reset events and hides the map. Each event moves markers to the
 * fielders' local positions, hides surplus markers and moves the ball image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameplayFieldMap : MonoBehaviour {

    Image imgBall;
    List<Image> listImages;
    public Vector3 scalingVector = Vector3.one * 0.1f;
    SCGameFieldersParent fielderParent;

    void Awake()
    {
        this.listImages = new List<Image>();
        foreach (Image childImage in GetComponentsInChildren<Image>())
        {
            if (childImage != this.GetComponent<Image>())
                this.listImages.Add(childImage);
        }
        // The root's own Image is skipped, and the last remaining Image in hierarchy order becomes
        // the ball, so the ball image must be the last Image child.
        imgBall = this.listImages[this.listImages.Count - 1];
        this.listImages.RemoveAt(this.listImages.Count - 1);
    }

    public void Setup(SCGameFieldersParent fielderParent)
    {
        this.fielderParent = fielderParent;
        fielderParent.onFieldLogic += SetField;
        fielderParent.onFieldReset += SetField;
        Hide();
    }
    public void SetField()
    {
        if (this.listImages != null)
        {
            for (int i = 0; i < this.listImages.Count; i++)
            {
                var image = this.listImages[i];
                image.gameObject.SetActive(false);
                // Markers past the fielder count stay hidden; 12 markers with 11 fielders leaves
                // the last one off.
                if (i < fielderParent.fielders.Length)
                {
                    image.gameObject.SetActive(true);
                    image.transform.localPosition = TranslateWorldToUI(fielderParent.fielders[i].transform.localPosition);
                }
            }
            imgBall.transform.localPosition = TranslateWorldToUI(fielderParent.GetBallPosition());
        }
    }

    internal void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Drops the height, scales, then swaps y and z so ground depth becomes UI height. With the
    /// default 0.1 scale, (10, 3, 20) becomes (1, 2, 0).
    /// </summary>
    Vector3 TranslateWorldToUI(Vector3 worldPosition)
    {
        Vector3 pos = worldPosition;
        pos.y = 0;
        pos.Scale(scalingVector);
        float tmp = pos.y;
        pos.y = pos.z;
        pos.z = tmp;
        return pos;
    }
}
