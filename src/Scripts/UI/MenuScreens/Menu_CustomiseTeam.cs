/*
 * Menu screen for recolouring a squad's kit and choosing its pattern on a rotating 3D cricketer.
 * Open takes the squad from the first parameter, and Focus builds the preview, applies the team's
 * current colors and pattern, and wires the color, pattern and name buttons. Clicks on shelf items
 * pass through ClickCustomiseItem to SetColor or SetPattern, which update the preview and record
 * the choice in changedColors and changedPattern. Close writes those choices to the squad and
 * saves. Update turns the camera pivot from mouse drags.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class Menu_CustomiseTeam : MenuGroup
{
    [Header("3D Stuff")]
    public GameObject parent3DStuff;
    public CricketerCreator cricketerCreator;

    [Header("Customisation Options")]
    public UICustomisationItemParent customisationParent;
    public RectTransform scrollArea;
    public GameObject customisationShelf;
    public SCLogoCreator logo;
    public Image[] imgColors;

    [Header("Customise Team Name")]
    public TextMeshProUGUI txtName1;
    public TextMeshProUGUI txtName2;

    public Button btnChangeName;
    public Button btnChangeCity;

    [Header("Item Packs")]
    public List<Button> itemPacksButtons;

    public Button[] btnColors;
    public Button btnPatterns;

    /// <summary>
    /// Almost fully transparent white, used to hide the ring on unselected buttons.
    /// </summary>
    private Color unselectedColor = new Color(1, 1, 1, 0.001f);
    public Image[] colorIndicators;

    [Header("Extras")]
    public Button btnShoes;

    private SCSquad squad;
    int selectedColor;

    public float rotationSlowdown = 0.5f;
    public float rotationMultiplier = 0.5f;
    public float dragLerp = 0.5f;
    public float deltaSlowdown = 0.5f;

    /// <summary>
    /// Color item indexes written back to the squad on Close. Focus overwrites each slot that the
    /// team's kit colors cover, so untouched slots are saved as they were.
    /// </summary>
    int[] changedColors = new int[] { 1, 1, 1 };
    /// <summary>
    /// The pattern index written back on Close; Focus replaces it with the team's current pattern.
    /// </summary>
    int changedPattern = SCData.kitCustomisationItem.kit_stripes.index;

    SCDataTypes.KitCustomisationItem[] currentColors;
    List<SCCustomisationItem> kp;
    List<SCCustomisationItem> kc;

    Color selectedRingColor;

    /// <summary>
    /// Starts false, treating the shelf as on screen. OpenShelf and CloseShelf check it, so each
    /// 2500-unit slide happens once per state change and the scroll area keeps its place.
    /// </summary>
    bool isShelfClosed;

    internal override void Setup(bool hideGameObject)
    {
        base.Setup(hideGameObject);

        parent3DStuff.gameObject.SetActive(false);
    }

    public override void Open(params object[] parameters)
    {
        if(parameters != null)
        {
            if (parameters.Length > 0)
            {
                // Focus reads squad, and Close clears it, so the screen must be opened with an
                // SCSquad again after each Close.
                if (parameters[0] != null)
                {
                    squad = (SCSquad)parameters[0];
                }
            }
        }

        base.Open(parameters);
    }

    public override void Focus()
    {
        base.Focus();

        currentColors = squad.myTeam.GetKitColors();

        MenuSystemController.Instance.threeDeeMenuObjects.ShowStadium();

        parent3DStuff.gameObject.SetActive(true);
        cricketerCreator.Create(MasterCricketerList.GetCricketer(squad.cricketersList[0]), SCMainData.file.mySquad.myTeam, true, true, true, false);
        cricketerCreator.SetHelmet(false);
        cricketerCreator.SetGloves(false);
        cricketerCreator.SetPads(false);

        // Applying each kit color through SetColor also fills currentColors, changedColors and the
        // indicators.
        for (int i = 0; i < squad.myTeam.GetKitColors().Length; i++)
        {
            SetColor(i, squad.myTeam.GetKitColors()[i]);
        }
        SetPattern(squad.myTeam.GetKitPattern());

        selectedColor = 0;
        // CreateLists closes the shelf; OpenTabColor(0) below opens it again.
        CreateLists();

        // This is read before the loop below sets every button to unselectedColor, so the first
        // button's color becomes the highlight for any selected tab.
        selectedRingColor = btnColors[0].image.color;
        btnColors[selectedColor].image.color = Color.white;
        
        for (int i = 0; i < btnColors.Length; i++)
        {
            // A per-iteration copy, so each listener opens its own slot instead of sharing the
            // loop variable.
            int localI = i;
            btnColors[i].image.color = unselectedColor;
            // Clearing first keeps listeners from piling up when Focus runs again.
            btnColors[i].onClick.RemoveAllListeners();
            btnColors[i].onClick.AddListener(
                delegate {
                    OpenTabColor(localI);
                });
        }

        btnPatterns.onClick.RemoveAllListeners();
        btnPatterns.onClick.AddListener(
            delegate {
                OpenTabPattern();
            });
        OpenTabColor(0);
        OpenTeamName();

        OpenTeamColors();
    }

    private void OpenTabPattern()
    {
        OpenShelf();
        btnColors[selectedColor].image.color = unselectedColor;
        customisationParent.CreateList(kp, ClickCustomiseItem, false);
        btnPatterns.image.color = selectedRingColor;
    }

    private void OpenTabColor(int index)
    {
        OpenShelf();
        btnPatterns.image.color = unselectedColor;
        // The previous slot's ring is cleared before the selection moves, so only one ring shows.
        btnColors[selectedColor].image.color = unselectedColor;

        selectedColor = index;
        btnColors[selectedColor].image.color = selectedRingColor;

        // All slots share the same color list; a clicked color lands in the selected slot.
        customisationParent.CreateList(kc, ClickCustomiseItem, false);
    }

    void OpenTeamColors()
    {
        SCDataTypes.KitCustomisationItem[] teamColors = squad.myTeam.GetKitColors();

        for (int i = 0; i < imgColors.Length; i++)
        {
            // The team needs at least as many kit colors as there are imgColors.
            imgColors[i].color = teamColors[i].GetColor();
        }
    }

    private void OpenTeamName()
    {
        txtName1.text = squad.GetTitle();
        txtName2.text = squad.GetSubtitle();

        btnChangeName.onClick.RemoveAllListeners();
        btnChangeName.onClick.AddListener(delegate {
            MenuSystemController.Instance.PopupChooseTeamName(null);
        });

        btnChangeCity.onClick.RemoveAllListeners();
        btnChangeCity.onClick.AddListener(delegate
        {
            MenuSystemController.Instance.PopupChooseCity(null);
        });
    }


    void OpenShelf()
    {
        if (isShelfClosed)
        {
            scrollArea.transform.Translate(-2500, 0, 0);
        }
        isShelfClosed = false;
    }

    private void CloseShelf()
    {
        if (!isShelfClosed)
        {
            scrollArea.transform.Translate(2500, 0, 0);
        }
        isShelfClosed = true;
    }

    private void CreateLists()
    {
        kc = new List<SCCustomisationItem>();
        kp = new List<SCCustomisationItem>();

        for (int i = 0; i < SCData.kitCustomisationItem.Length; i++)
        {
            if (SCData.kitCustomisationItem[i].customisationType == SCCustomisationItem.eCustomisationType.color)
            {
                kc.Add(SCData.kitCustomisationItem[i]);
            }
            else if (SCData.kitCustomisationItem[i].customisationType == SCCustomisationItem.eCustomisationType.kitPattern)
            {
                kp.Add(SCData.kitCustomisationItem[i]);
            }
        }

        CloseShelf();

    }

    private void ClickCustomiseItem(string id)
    {
        if(id == "BACK")
        {
            // BACK rebuilds both lists, which also slides the shelf away.
            CreateLists();
        } else
        {
            // IDs are looked up in SCData.kitCustomisationItem. A color goes to the slot picked by
            // the current tab, and a pattern goes to the whole kit.
            if (SCData.kitCustomisationItem[id].customisationType == SCCustomisationItem.eCustomisationType.color)
            {
                SetColor(selectedColor, SCData.kitCustomisationItem[id]);
            }
            else if (SCData.kitCustomisationItem[id].customisationType == SCCustomisationItem.eCustomisationType.kitPattern)
            {
                SetPattern(SCData.kitCustomisationItem[id]);
            }
        }
    }

    void SetColor(int index, SCDataTypes.KitCustomisationItem c)
    {
        // The index must fit colorIndicators, currentColors, changedColors (three slots) and
        // imgColors.
        cricketerCreator.kitCreator.ChangeColor(index, c);
        colorIndicators[index].color = c.GetColor();

        currentColors[index] = c;
        changedColors[index] = c.index;
        cricketerCreator.kitCreator.RefreshKit();

        // The logo is rebuilt from all current colors, not only the changed one.
        logo.SetLogo(currentColors, squad.myTeam.GetLogo());
        imgColors[index].color = colorIndicators[index].color;
    }

    void SetPattern(SCDataTypes.KitCustomisationItem p)
    {
        cricketerCreator.kitCreator.ChangePattern(p);
        changedPattern = p.index;
        cricketerCreator.kitCreator.RefreshKit();
    }

    public override void Close()
    {
        // The choices are stored only here, so leaving by any path other than Close keeps the
        // squad's old kit.
        squad.SetColors(changedColors);
        squad.SetPattern(changedPattern);

        squad = null;
        SCMainData.SaveFile();

        parent3DStuff.gameObject.SetActive(false);

        MenuSystemController.Instance.threeDeeMenuObjects.HideStadium();

        base.Close();
    }

    protected override void Update()
    {
        base.Update();

        // rotationY is the angle in degrees applied this frame; it decays toward zero, so the spin
        // eases out after release.
        MenuSystemController.Instance.threeDeeMenuObjects.customiseCameraPivot.transform.Rotate(cricketerCreator.transform.up, -rotationY);

        rotationY = Mathf.Lerp(rotationY, 0, Time.deltaTime * rotationSlowdown);
        if(Input.GetMouseButtonDown(0))
        {
            startingMouse = Input.mousePosition;
            deltaMouse = Vector3.zero;
        }

        if (Input.GetMouseButton(0))
        {
            // Scaling by 1000 / Screen.width makes the same fraction of screen width give the same
            // spin on any resolution. For example, a 100-pixel drag to the right on a 2000-pixel
            // screen gives deltaMouse.x = -50.
            deltaMouse = -(Input.mousePosition - startingMouse) * (1000f / Screen.width);
        } else
        {
            deltaMouse = Vector3.zero;
        }

        rotationY += deltaMouse.x * Time.deltaTime * rotationMultiplier;
        // The drag origin trails the pointer, so holding still shrinks the delta and slows the
        // spin.
        startingMouse = Vector3.Lerp(startingMouse, Input.mousePosition, Time.deltaTime * deltaSlowdown);
    }


    float rotationY;

    Vector3 startingMouse;
    Vector3 deltaMouse;
}
