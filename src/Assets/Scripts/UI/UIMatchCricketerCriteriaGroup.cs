/*
 * Builds one criteria box per criterion of a match and fills them against a squad. Setup must run
 * first, because UpdateList pairs box i with criterion i.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMatchCricketerCriteriaGroup : MonoBehaviour
{
    public UICricketerCriteriaBox boxTemplate;
    private List<UICricketerCriteriaBox> boxes = new List<UICricketerCriteriaBox>();
    List<CricketerCriteria> criteria;

    public void Setup(SCMatchData match)
    {
        // The criteria list is kept so UpdateList can match each box to its criterion by index.
        criteria = match.GetCriteria();

        for (int i = 0; i < boxes.Count; i++)
        {
            GameObject.Destroy(boxes[i].gameObject);
        }
        boxes.Clear();

        // Any other children under the template's parent are destroyed too, not only boxes created
        // here.
        foreach (Transform child in boxTemplate.transform.parent)
        {
            if (child != boxTemplate.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        boxTemplate.gameObject.SetActive(true);

        for (int i = 0; i < criteria.Count; i++)
        {
            UICricketerCriteriaBox box = GameObject.Instantiate(boxTemplate);
            // Assigning parent keeps world position, so the local position, scale and rotation are
            // reset afterwards.
            box.transform.parent = boxTemplate.transform.parent;
            box.transform.localPosition = Vector3.zero;
            box.transform.localScale = Vector3.one;
            box.transform.localRotation = Quaternion.identity;
            boxes.Add(box);
        }

        boxTemplate.gameObject.SetActive(false);
    }

    public void UpdateList(List<CricketerModified> cricketers)
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            boxes[i].Set(criteria[i], cricketers);
        }
    }
}
