/*
 * Earlier creator that builds the whole figure at runtime. On its first Create it copies a model
 * asset, finds bones by path, attaches copied shoe, glove, pad, helmet and bat prefabs, and then
 * puts the model under this object on the "cricketer3d" layer. Later calls reuse that model and
 * only redo skin, hair, kit visibility and the kit coroutine. One body material copy is shared by
 * the body, pads and helmet, so each new kit replaces the texture on all of them. Methods that use
 * animationControl or the kit pieces need the first Create to have run.
 */
using UnityEngine;
using System.Collections;

public class CricketerCreator_Old : MonoBehaviour
{
    [System.Serializable]
    public enum eAnimation { Idle, BattingReady, BowlingFast, RunningLoop, FieldBall, FielderThrowBall, BatterStance, RunnerStance, BatterShotSlog, BatterShotDrive, SuperIdle };
    Cricketer cricketer;
    [HideInInspector]
    public SCKitCreator kitCreator;

    /// <summary>
    /// Copied once in Create; the copy becomes modelCopy.
    /// </summary>
    [Header("Model from Assets")]
    public Transform modelAsset;

    [Header("Prefabs")]
    public Transform prefabShoe;
    public Transform prefabBat;
    public Transform prefabGlove;
    public Transform prefabPad;
    public Transform prefabHelmet;

    [Header("Materials")]
    public Material matBody;

    [Header("RenderTexture Maker")]
    public SCKitCreator kitCreatorPrefab;

    Transform modelCopy;

    SkinnedMeshRenderer skinnedMeshRenderer;
    Material materialBodyCopy;

    Animation animationControl;

    Transform footL;
    Transform footR;
    Transform handL;
    Transform handR;
    Transform neck;
    Transform legL;
    Transform legR;
    Transform armature;
    Transform shoeL;
    Transform shoeR;
    Transform helmet;
    Transform gloveL;
    Transform gloveR;
    Transform padL;
    Transform padR;
    Transform bat;

    Transform hairTransform;

    Material[] matArray;

    public Cricketer MyCricketer
    {
        get
        {
            return cricketer;
        }
    }

    private void Start()
    {
        MasterCricketerList.Instance.PopulateList();
    }

    public void Create(Cricketer c, SCDataTypes.KitCustomisationItem[] colors, SCDataTypes.KitCustomisationItem pattern, bool equipPad = false, bool equipHelmet = false, bool equipGloves = false, bool equipBat = false)
    {
        cricketer = c;

        // Unlike the newer creator, this makes its own instance of the kit-creator prefab.
        if (kitCreator == null)
        {
            kitCreator = Instantiate(kitCreatorPrefab);
            kitCreator.Setup();
        }

        // The figure is built only once; fields set here last for the life of this component.
        if(modelCopy == null)
        {
            modelCopy = Instantiate(modelAsset);

            animationControl = modelCopy.GetComponent<Animation>();
            // Stops auto-play and rewinds so the figure waits for PlayAnimation instead of
            // starting its default clip.
            animationControl.playAutomatically = false;
            animationControl.Stop();
            animationControl.Rewind();

            // These paths must match the model's bone hierarchy. A missing bone gives null, and
            // the piece attached to it is not parented.
            footL = modelCopy.Find("Armature/Control/FootIK_L/Foot_L");
            footR = modelCopy.Find("Armature/Control/FootIK_R/Foot_R");
            handL = modelCopy.Find("Armature/Control/Chest/Torso/HandIK_L");
            handR = modelCopy.Find("Armature/Control/Chest/Torso/HandIK_R");
            neck = modelCopy.Find("Armature/Control/Chest/Neck");
            legL = modelCopy.Find("Armature/Control/Chest/Stomach/UpperLeg_L/LowerLeg_L");
            legR = modelCopy.Find("Armature/Control/Chest/Stomach/UpperLeg_R/LowerLeg_R");

            shoeL = Instantiate(prefabShoe);
            shoeL.transform.SetParent(footL);
            shoeL.transform.localRotation = Quaternion.identity;
            shoeL.transform.localPosition = Vector3.zero;

            shoeR = Instantiate(prefabShoe);
            shoeR.transform.SetParent(footR);
            shoeR.transform.localRotation = Quaternion.identity;
            shoeR.transform.localPosition = Vector3.zero;
            // The right shoe reuses the same prefab, mirrored by flipping its y scale.
            shoeR.transform.localScale = new Vector3(shoeR.transform.localScale.x, -shoeR.transform.localScale.y, shoeR.transform.localScale.z);

            helmet = Instantiate(prefabHelmet);
            helmet.transform.SetParent(neck);
            helmet.transform.localRotation = Quaternion.identity;
            helmet.transform.localPosition = Vector3.zero;

            gloveL = Instantiate(prefabGlove);
            gloveL.transform.SetParent(handL);
            gloveL.transform.localRotation = Quaternion.identity;
            gloveL.transform.localPosition = Vector3.zero;

            gloveR = Instantiate(prefabGlove);
            gloveR.transform.SetParent(handR);
            gloveR.transform.localRotation = Quaternion.identity;
            gloveR.transform.localPosition = Vector3.zero;
            // The right glove is mirrored on z. The bat below also sits on the left hand.
            gloveR.transform.localScale = new Vector3(gloveR.transform.localScale.x, gloveR.transform.localScale.y, -gloveR.transform.localScale.z);

            padL = Instantiate(prefabPad);
            padL.transform.SetParent(legL);
            padL.transform.localRotation = Quaternion.identity;
            padL.transform.localPosition = Vector3.zero;

            padR = Instantiate(prefabPad);
            padR.transform.SetParent(legR);
            padR.transform.localRotation = Quaternion.identity;
            padR.transform.localPosition = Vector3.zero;

            bat = Instantiate(prefabBat);
            bat.transform.SetParent(handL);
            bat.transform.localRotation = Quaternion.identity;
            bat.transform.localPosition = Vector3.zero;

            armature = modelCopy.Find("Armature");
            armature.localPosition = Vector3.zero;

            // Made once and reused for every later kit, unlike the newer creator's copy per call.
            materialBodyCopy = Instantiate(matBody);

            skinnedMeshRenderer = modelCopy.GetComponentInChildren<SkinnedMeshRenderer>();

            modelCopy.SetParent(transform);
            modelCopy.transform.localPosition = Vector3.zero;
            modelCopy.transform.localRotation = Quaternion.identity;
            modelCopy.transform.localScale = Vector3.one * 1f;

            // Runs after reparenting so the model and its attached pieces take this object's
            // layer.
            SetLayerRecursively(gameObject, LayerMask.NameToLayer("cricketer3d"));

            PlayAnimation(eAnimation.SuperIdle);
        }

        SetSkin(c);


        SetHair(c);

        // Runs on every call, so a reused figure shows only the pieces asked for this time.
        bat.gameObject.SetActive(equipBat);

        padL.gameObject.SetActive(equipPad);
        padR.gameObject.SetActive(equipPad);

        gloveL.gameObject.SetActive(equipGloves);
        gloveR.gameObject.SetActive(equipGloves);

        helmet.gameObject.SetActive(equipHelmet);

        StartCoroutine(ApplyKit(cricketer, colors, pattern));
    }

    void SetLayerRecursively(GameObject go, int layer)
    {
        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
        go.layer = layer;
    }

    IEnumerator ApplyKit(Cricketer c, SCDataTypes.KitCustomisationItem[] colors, SCDataTypes.KitCustomisationItem pattern)
    {
        // Passes no team. The material is updated only after SetKit finishes.
        yield return kitCreator.SetKit(c.PrefName(), c.GetInfoInt(SCCricketerInfo.CricketerInfoType.KitNumber), colors, pattern, null);

        materialBodyCopy.name = c.FullName();

        materialBodyCopy.mainTexture = kitCreator.KitTexture;
        materialBodyCopy.mainTexture.name = c.FullName();

        // Body, pads and helmet share one material object, so a texture change shows on all of
        // them. Gloves, shoes and bat keep their own materials.
        skinnedMeshRenderer.material = materialBodyCopy;
        padL.GetComponentInChildren<MeshRenderer>().sharedMaterial = materialBodyCopy;
        padR.GetComponentInChildren<MeshRenderer>().sharedMaterial = materialBodyCopy;
        helmet.GetComponentInChildren<MeshRenderer>().sharedMaterial = materialBodyCopy;


        yield return null;
    }

    public void Create(Cricketer c, SCTeam teamData, bool equipPad = false, bool equipHelmet = false, bool equipGloves = false, bool equipBat = false)
    {
        Create(c, teamData.GetKitColors(), teamData.GetKitPattern(), equipPad, equipHelmet, equipGloves, equipBat);
    }

    private void Update()
    {

        // Pressing C restarts the default clip once the model exists.
        if (Input.GetKeyDown(KeyCode.C) && animationControl != null)
        {
            animationControl.Rewind();
            animationControl.Play();
        }
    }

    public void RewindAnimation(eAnimation animation)
    {
        // No null check: calling this before the first Create throws, because animationControl is
        // still null.
        animationControl.Rewind(animation.ToString());
    }

    public void PlayAnimation(eAnimation animation)
    {
        animationControl.Play(animation.ToString());
    }

    /// <summary>
    /// Like the toggles below, this expects the pieces from the first Create and has no null check.
    /// </summary>
    public void SetHelmet(bool shown)
    {
        helmet.gameObject.SetActive(shown);
    }

    public void SetGloves(bool shown)
    {
        gloveL.gameObject.SetActive(shown);
        gloveR.gameObject.SetActive(shown);
    }

    public void SetPads(bool shown)
    {
        padL.gameObject.SetActive(shown);
        padR.gameObject.SetActive(shown);
    }

    public void SetShoes(bool shown)
    {
        shoeL.gameObject.SetActive(shown);
        shoeR.gameObject.SetActive(shown);
    }

    public void SetSkin(Cricketer c)
    {
        SCDataTypes.CharacterCustomisation skin = null;

        string nation = c.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality);

        // Same nationality-to-face table as the newer creator: exact string matches, with unknown
        // nations getting caucasianTanned.
        if (nation == "India" || nation == "Pakistan" || nation == "Afghanistan" || nation == "UAE" || nation == "Nepal")
        {
            skin = SCData.characterCustomisation.indianLight;
        }
        else
        if (nation == "Sri Lanka" || nation == "Bangladesh")
        {
            skin = SCData.characterCustomisation.indianDark;
        }
        else
        if (nation == "England" || nation == "New Zealand" || nation == "South Africa" || nation == "Ireland" || nation == "Scotland" || nation == "Netherlands")
        {
            skin = SCData.characterCustomisation.caucasianPale;
        }
        else
        if (nation == "Zimbabwe" || nation == "West Indies")
        {
            skin = SCData.characterCustomisation.indianLight;
        }
        else
        {
            skin = SCData.characterCustomisation.caucasianTanned;
        }

        kitCreator.SetFaceTexture(skin.faceTexture);
    }

    /// <summary>
    /// Replaces earlier hair on a reused figure. The ponytail goes on the neck bone found in the
    /// first Create.
    /// </summary>
    void SetHair(Cricketer c)
    {
        if(hairTransform != null)
        {
            Destroy(hairTransform.gameObject);
            hairTransform = null;
        }

        if (c.GetInfoBool(SCCricketerInfo.CricketerInfoType.Female))
        {
            hairTransform = Instantiate(Resources.Load<Transform>("Prefabs/PrefabHairPonytail"));
        }

        if(hairTransform != null)
        {
            hairTransform.SetParent(neck);
            hairTransform.localRotation = Quaternion.identity;
            hairTransform.localPosition = Vector3.zero;
        }
    }
}
