/*
 * Draws the batting aim: a rotating triangle whose fill and optional height follow shot power,
 * plus six option triangles coloured by how well each shot placement suits the ball. A new ball
 * hides the aim and stores the batting skill value; each aim event rotates, sizes and shows it;
 * finishing the power-up colours the six options using that stored skill; the end of an over
 * clears them. Start must run first, since it caches the option images, the aim's RectTransform
 * and its full height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameplayBattingHexagon : MonoBehaviour
{
    public Transform uiBattingHexagonAim;
    public Image imgFill;
    public Transform uiBattingOptionIndicator;
    List<Image> optionTriangles;

    public float aimLerpTime = 10f;

    public Color good;
    public Color okay;
    public Color bad;
    public Gradient gradientTriangle;


    private RectTransform triangle;
    Image triangleImage;

    public bool useGradient;
    public bool useScale;
    private bool onlyShowMyChoiceColour = false;

    Vector3 triangleStartingScale;

    void OnEnable()
    {
        SCGameBatter.OnBatNewBall += SCCGameBatter_NewBall;
        SCGameBatter.OnAimShot += SCGameBatter_OnAimShot;
        SCGameBatter.OnFinishPoweringUp += SCGameBatter_OnFinishPoweringUp;
        SCGameBatter.OnBatOver += SCGameBatter_OnBatOver;
    }

    private void OnDisable()
    {
        SCGameBatter.OnBatNewBall -= SCCGameBatter_NewBall;
        SCGameBatter.OnAimShot -= SCGameBatter_OnAimShot;
        SCGameBatter.OnFinishPoweringUp -= SCGameBatter_OnFinishPoweringUp;
        SCGameBatter.OnBatOver -= SCGameBatter_OnBatOver;
    }

    void Start()
    {
        if( uiBattingOptionIndicator != null )
        {
            optionTriangles = new List<Image>();
            foreach( Image optionTriangle in uiBattingOptionIndicator.GetComponentsInChildren<Image>() )
            {
                optionTriangles.Add( optionTriangle );
                // Overwritten on each pass, so the stored scale is that of the last image found.
                triangleStartingScale = optionTriangle.transform.localScale;
            }

            // GetComponentsInChildren also returns the parent's own Image; removing it leaves only
            // the option triangles, indexed in hierarchy order.
            optionTriangles.Remove( uiBattingOptionIndicator.GetComponent<Image>() );
        }
        uiBattingHexagonAim.gameObject.SetActive(false);
        triangle = uiBattingHexagonAim.GetComponent<RectTransform>();
        // The aim's designed height, used as the full-power height when useScale is on.
        triangleMaxHeight = triangle.sizeDelta.y;
        triangleImage = triangle.GetComponent<Image>();
    }

    float battingSkillVsBowler;

    void SCCGameBatter_NewBall(float battingSkillVsBowler)
    {
        uiBattingHexagonAim.gameObject.SetActive(false);
        this.battingSkillVsBowler = battingSkillVsBowler;
        hasSetAngle = false;
    }

    Quaternion targetDir, currentDir;
    float triangleMaxHeight;
    bool hasSetAngle = false;
    void SCGameBatter_OnAimShot(Vector3 worldPosition, Vector3 normalisedDirection, Vector3 rawPosition, SCGameBatter.ShotPlaces shotPlacement, float powerPercent, bool showHexagons)
    {
        switch (shotPlacement)
        {
            case SCGameBatter.ShotPlaces.RightTop:
                break;

            case SCGameBatter.ShotPlaces.RightMiddle:
                break;

            case SCGameBatter.ShotPlaces.RightBottom:
                break;

            case SCGameBatter.ShotPlaces.LeftTop:
                break;

            case SCGameBatter.ShotPlaces.LeftMiddle:
                break;

            case SCGameBatter.ShotPlaces.LeftBottom:
                break;
        }

        // Heading in the x–z plane turned into a UI angle: direction (1,0,0) gives 90 degrees,
        // (0,0,1) gives 180.
        float angle = 90f + Mathf.Atan2(normalisedDirection.z, normalisedDirection.x) * Mathf.Rad2Deg;
        targetDir = Quaternion.Euler(0f, 0f, angle);
        // Setting both to the same rotation makes the aim jump straight to the new heading;
        // Update's Slerp only smooths a gap between them.
        currentDir = targetDir;

        uiBattingHexagonAim.transform.localRotation = currentDir;
        hasSetAngle = true;

        if( useScale )
            triangle.sizeDelta = new Vector2(triangle.sizeDelta.x, powerPercent * triangleMaxHeight);

        if (useGradient)
        {
            imgFill.color = gradientTriangle.Evaluate(powerPercent);
        }
        imgFill.fillAmount = powerPercent;

        if (uiBattingOptionIndicator != null)
            uiBattingOptionIndicator.gameObject.SetActive(showHexagons);
        uiBattingHexagonAim.gameObject.SetActive(true);
    }

    void SCGameBatter_OnFinishPoweringUp(SCGameBall ball, SCGameBatter.ShotPlaces shotPlacement, float timing, bool isRightHanded)
    {
        if(uiBattingOptionIndicator != null)
        {
            // Indices 0 to 5 run right top, middle, bottom, then left bottom, middle, top, which
            // must match the child order under the option indicator.
            SetSuitability(0, ball, shotPlacement, SCGameBatter.ShotPlaces.RightTop, battingSkillVsBowler, isRightHanded);
            SetSuitability(1, ball, shotPlacement, SCGameBatter.ShotPlaces.RightMiddle, battingSkillVsBowler, isRightHanded);
            SetSuitability(2, ball, shotPlacement, SCGameBatter.ShotPlaces.RightBottom, battingSkillVsBowler, isRightHanded);
            SetSuitability(3, ball, shotPlacement, SCGameBatter.ShotPlaces.LeftBottom, battingSkillVsBowler, isRightHanded);
            SetSuitability(4, ball, shotPlacement, SCGameBatter.ShotPlaces.LeftMiddle, battingSkillVsBowler, isRightHanded);
            SetSuitability(5, ball, shotPlacement, SCGameBatter.ShotPlaces.LeftTop, battingSkillVsBowler, isRightHanded);
        }
    }

    void SetSuitability(int index, SCGameBall ball, SCGameBatter.ShotPlaces chosenPlacement, SCGameBatter.ShotPlaces shotPlacements, float battingSkillVsBowler, bool isRightHanded)
    {
        float suitability = SCGameBatter.GetShotSuitability(ball, shotPlacements, isRightHanded, battingSkillVsBowler);
        // Exactly 1 is good; below 1 but at least badShot is okay; anything lower is bad.
        Color c = suitability == 1 ? good : (suitability >= SCGameBatter.badShot ? okay : bad);
        optionTriangles[index].color = c;
        // With onlyShowMyChoiceColour false every option stays active; when true only the chosen
        // placement's does.
        optionTriangles[index].gameObject.SetActive(!onlyShowMyChoiceColour || shotPlacements == (chosenPlacement));
        // Scaled from the cached starting scale, not from the current one, so repeated calls don't
        // shrink it further.
        optionTriangles[index].transform.localScale = triangleStartingScale * 0.8f;

    }

    void SCGameBatter_OnBatOver()
    {
        ClearOptions();
    }

    void ClearOptions()
    {
        if( uiBattingOptionIndicator != null )
        {
            for (int i = 0; i < optionTriangles.Count; i++)
            {
                // Fully transparent rather than deactivated, so the triangles stay active but
                // invisible.
                optionTriangles[i].color = new Color(0,0,0,0);
            }
        }
        uiBattingHexagonAim.gameObject.SetActive(false);
    }    

    void Update()
    {
        // Applies the previous frame's rotation, then steps toward targetDir.
        uiBattingHexagonAim.transform.localRotation = currentDir;
        currentDir = Quaternion.Slerp(currentDir, targetDir, aimLerpTime * TimeManager.deltaTime);
    }
}
