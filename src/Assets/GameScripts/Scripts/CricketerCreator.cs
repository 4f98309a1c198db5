/*
 * Builds cricketer data records and the 3D figure that shows one. Cricketer keeps every attribute
 * in an SCCricketerInfo keyed by CricketerInfoType. From those attributes it works out role flags,
 * a card tier, tier-based values, a random bowling speed and rating colours. CricketerCreator
 * takes a Cricketer with kit colours and a pattern, switches the animator and kit pieces at once,
 * and then starts a coroutine. That coroutine waits for the kit texture before putting it on the
 * body materials, so the new kit appears only after it resumes. SetSkin needs kitCreator, which
 * Create sets, so Create must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data record for one cricketer: a numeric id plus an attribute store, with helpers that read the
/// store and derive ratings and display values from it.
/// </summary>
[System.Serializable]
public class Cricketer
{
    [System.Serializable]
    public enum BowlType { Fast, Medium, OffSpin, LegSpin }
    /// <summary>
    /// Bounds for integer Random.Range, whose upper bound is exclusive. Fast bowlers draw 135–159,
    /// medium 125–144, spinners 110–134.
    /// </summary>
    const int BOWL_SPEED_SPIN_MIN = 110;
    const int BOWL_SPEED_SPIN_MAX = 135;
    const int BOWL_SPEED_MED_MIN = 125;
    const int BOWL_SPEED_MED_MAX = 145;
    const int BOWL_SPEED_FAST_MIN = 135;
    const int BOWL_SPEED_FAST_MAX = 160;

    public int intID;
    /// <summary>
    /// Holds every attribute set by the full constructor; the getters below read it with fallback
    /// defaults.
    /// </summary>
    public SCCricketerInfo info = new SCCricketerInfo();

    /// <summary>
    /// Leaves intID at 0 and info empty, so the typed getters return their defaults (0, "" or
    /// false) until entries are added.
    /// </summary>
    public Cricketer()
    {

    }

    /// <summary>
    /// Stores each argument under its own key. _id goes only into intID and is not put into info.
    /// </summary>
    public Cricketer(int _id, string _first, string _last, int kitNo, int _pName, string _nation, int _batOverall, int _bowlOverall, bool _isKeeper, BowlType _bowlType, bool _bowlRightHanded, bool _batRightHanded, bool _isLegend, bool _isFemale)
    {        
        // Replaces the store made by the field initializer, so a constructed record starts with
        // just these entries.
        info = new SCCricketerInfo();
        intID = _id;

        info.AddInfo<string>(SCCricketerInfo.CricketerInfoType.NameFirst, _first);
        info.AddInfo<string>(SCCricketerInfo.CricketerInfoType.NameLast, _last);
        info.AddInfo<int>(SCCricketerInfo.CricketerInfoType.KitNumber, kitNo);
        info.AddInfo<string>(SCCricketerInfo.CricketerInfoType.Nationality, _nation);
        info.AddInfo<int>(SCCricketerInfo.CricketerInfoType.PreferredName, _pName);
        info.AddInfo<bool>(SCCricketerInfo.CricketerInfoType.BowlingRightHanded, _bowlRightHanded);
        info.AddInfo<bool>(SCCricketerInfo.CricketerInfoType.BattingRightHanded, _batRightHanded);
        info.AddInfo<BowlType>(SCCricketerInfo.CricketerInfoType.BowlingType, _bowlType);
        info.AddInfo<bool>(SCCricketerInfo.CricketerInfoType.Keeper, _isKeeper);
        info.AddInfo<bool>(SCCricketerInfo.CricketerInfoType.Legend, _isLegend);
        info.AddInfo<int>(SCCricketerInfo.CricketerInfoType.BowlOverall, _bowlOverall);
        info.AddInfo<int>(SCCricketerInfo.CricketerInfoType.BatOverall, _batOverall);
        info.AddInfo<bool>(SCCricketerInfo.CricketerInfoType.Female, _isFemale);
    }

    public string PrefName()
    {
        return info.PrefName();
    }

    public string FullName()
    {
        return info.FullName();
    }

    internal int GetOvr()
    {
        return info.GetOvr();
    }

    public int GetBattingOvr()
    {
        return info.GetBattingOvr();
    }

    public int GetBowlingOvr()
    {
        return info.GetBowlingOvr();
    }

    /// <summary>
    /// Gives 0 for a key with no int entry, so a missing kit number reads as 0.
    /// </summary>
    public int GetInfoInt(SCCricketerInfo.CricketerInfoType inf)
    {
        return info.GetInt(inf, 0);
    }

    /// <summary>
    /// Gives an empty string for a key with no entry; for Nationality that sends SetSkin to its
    /// last branch.
    /// </summary>
    public string GetInfo(SCCricketerInfo.CricketerInfoType inf)
    {
        return info.GetString(inf, "");
    }

    public bool GetInfoBool(SCCricketerInfo.CricketerInfoType inf)
    {
        return info.GetBool(inf, false);
    }

    /// <summary>
    /// Virtual, so a subclass can change how a stat is found; here it reads the same store as
    /// GetInfoInt.
    /// </summary>
    public virtual int GetStat(SCCricketerInfo.CricketerInfoType st)
    {
        return info.GetInt(st, 0);
    }

    /// <summary>
    /// The 5-point margin lets a player count as both batter and bowler. With bat 70 and bowl 74,
    /// IsBatter (70 &gt; 69) and IsBowler (74 &gt; 65) are both true. With bat 70 and bowl 80, only
    /// IsBowler holds.
    /// </summary>
    public bool IsBatter()
    {
        return GetBattingOvr() > GetBowlingOvr() - 5;
    }

    /// <summary>
    /// Checks card types in array order and returns the first match. A Legend-flagged player
    /// becomes legendary at the first entry whose maxValue is at least the overall. Anyone else
    /// gets the first non-legendary entry whose threshold..maxValue range holds the overall. When
    /// nothing matches, it falls back to bronze. GetOvr is read again on each comparison.
    /// </summary>
    internal SCDataTypes.PlayerCardType GetCardType()
    {
        for (int i = 0; i < SCData.playerCardType.Length; i++)
        {
            if (GetOvr() <= SCData.playerCardType[i].maxValue && info.GetBool(SCCricketerInfo.CricketerInfoType.Legend, false))
            {
                //Legend can be anything it has a legend flag to true in the player information
                return SCData.playerCardType.legendary;
            }
            else if (GetOvr() >= SCData.playerCardType[i].threshold && GetOvr() <= SCData.playerCardType[i].maxValue && SCData.playerCardType[i] != SCData.playerCardType.legendary)
            {
                return SCData.playerCardType[i];
            }
        }
        return SCData.playerCardType.bronze;

    }

    /// <summary>
    /// Picks one of five values by tier. Rare variants share their base tier's value, and any tier
    /// not listed returns defaultValue.
    /// </summary>
    public float GetValueBasedOnCardType(float defaultValue, float bronze, float silver, float gold, float allstar, float legend)
    {
        float value = defaultValue;
        SCDataTypes.PlayerCardType cardType = GetCardType();
        if (cardType == SCData.playerCardType.bronze || cardType == SCData.playerCardType.bronzeRare)
        {
            value = bronze;
        }
        else if (cardType == SCData.playerCardType.silver || cardType == SCData.playerCardType.silverRare)
        {
            value = silver;
        }
        else if (cardType == SCData.playerCardType.gold || cardType == SCData.playerCardType.goldRare)
        {
            value = gold;
        }
        else if (cardType == SCData.playerCardType.allstar)
        {
            value = allstar;
        }
        else if (cardType == SCData.playerCardType.legendary)
        {
            value = legend;
        }
        return value;
    }

    public bool IsBowler()
    {
        return GetBowlingOvr() > GetBattingOvr() - 5;
    }

    public bool IsKeeper()
    {
        return info.GetBool(SCCricketerInfo.CricketerInfoType.Keeper, false);
    }

    /// <summary>
    /// Returns a whole number as a float. A bowl type outside the four listed gets 100.
    /// </summary>
    public float GetBowlingSpeed()
    {
        BowlType bowlType = info.GetBowlType();

        if (bowlType == BowlType.Fast)
            return UnityEngine.Random.Range(BOWL_SPEED_FAST_MIN, BOWL_SPEED_FAST_MAX);
        else if (bowlType == BowlType.Medium)
            return UnityEngine.Random.Range(BOWL_SPEED_MED_MIN, BOWL_SPEED_MED_MAX);
        else if (bowlType == BowlType.LegSpin || bowlType == BowlType.OffSpin)
            return UnityEngine.Random.Range(BOWL_SPEED_SPIN_MIN, BOWL_SPEED_FAST_MIN);
        else
            return 100.0f;
    }

    /// <summary>
    /// Reads a server setting, so every cricketer gets the same length.
    /// </summary>
    internal int GetInitialContractLength()
    {
        return SCServerSettings.GetInt(SCServerSettings.INITIAL_CONTRACT_LENGTH);
    }


    /// <summary>
    /// Bands are stat &gt; 90, 86–90, 81–85 and 71–80. The 86–90 band adds green and yellow and
    /// scales all channels, alpha too, by 0.55.
    /// </summary>
    public static UnityEngine.Color GetStatColor(int stat = 100)
    {
        UnityEngine.Color col = UnityEngine.Color.grey;
        if (stat > 90)
        {
            col = new UnityEngine.Color(0.05f, 0.5f, 0.05f);
        }
        else if (stat > 85)
        {
            col = (UnityEngine.Color.green + UnityEngine.Color.yellow) * 0.55f;
        }
        else if (stat > 80)
        {
            col = new UnityEngine.Color(1, 0.84f, 0.1f);
        }
        else if (stat > 70)
        {
            col = new UnityEngine.Color(1, 0.54f, 0.1f);
        }
        else
        {
            // Red rises with the stat. 35 gives red 0.5, and 0 gives black.
            col = new UnityEngine.Color(((float)stat) / 70.0f, 0f, 0f);
        }
        return col;
    }

    /// <summary>
    /// Same idea with different cut-offs: &gt; 90, 83–90, 71–82 (light grey) and 70 or below. The
    /// default of 100 lands in the top band.
    /// </summary>
    public static UnityEngine.Color GetUTColour(int stat = 100)
    {
        UnityEngine.Color col = UnityEngine.Color.grey;

        if (stat > 90)
        {
            col = new UnityEngine.Color(0.15294118f, 0.88235295f, 0.9843137f);
        }
        else if (stat > 82)
        {
            col = new UnityEngine.Color(0.99215686f, 0.81960785f, 0.3647059f);
        }
        else if (stat > 70)
        {
            col = new UnityEngine.Color(0.85f, 0.85f, 0.85f);
        }
        else
        {
            col = new UnityEngine.Color(0.7882353f, 0.5764706f, 0.5137255f);
        }

        return col;
    }

    /// <summary>
    /// Space-separated debug line: full name, card id, batter, bowler and keeper flags, then
    /// nationality.
    /// </summary>
    public override string ToString()
    {
        return FullName() + " " + GetCardType().id + " " + IsBatter().ToString() + " " + IsBowler().ToString() + " " + IsKeeper().ToString() + " " + GetInfo(SCCricketerInfo.CricketerInfoType.Nationality);
    }

    public static explicit operator string(Cricketer c)
    {
        return c.ToString();
    }
}

/// <summary>
/// Shows a Cricketer on a figure that already holds its renderers, animators and kit pieces, all
/// assigned in the inspector. It sets kit visibility, animation and kit materials.
/// </summary>
public class CricketerCreator : MonoBehaviour
{
    Cricketer cricketer;
    /// <summary>
    /// Stays null until the first Create, which fills it from kitCreatorPrefab.
    /// </summary>
    [HideInInspector]
    public SCKitCreator kitCreator;

    [Header("RenderTexture Maker")]
    public SCKitCreator kitCreatorPrefab;

    [Header("Animation")]
    public RuntimeAnimatorController animatorBatter;
    public RuntimeAnimatorController animatorFielderBowler;

    Transform modelCopy;

    /// <summary>
    /// Each renderer gets its own copy of the kit material in ApplyKit.
    /// </summary>
    public SkinnedMeshRenderer[] skinnedMeshRenderer;
    /// <summary>
    /// Renderers whose material gets the two kit colours through the _Color and _Color2 properties.
    /// </summary>
    public SkinnedMeshRenderer[] thingsThatNeedRecolouring;

    /// <summary>
    /// Used as the template in ApplyKit. Each run replaces it with a copy, so it only needs to be
    /// set in the inspector. If unset, the kit texture is never applied.
    /// </summary>
    public Material materialBodyCopy;

    public Animation animationControl;
    public Animator animator;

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
    public Transform helmet;
    public Transform gloveL;
    Transform gloveR;
    public Transform padL;
    Transform padR;
    Transform bat;

    Transform hairTransform;

    Material[] matArray;

    /// <summary>
    /// The last trigger fired; used to skip repeats and to reset the old trigger when a new one is
    /// set.
    /// </summary>
    string lastAnimationTrigger;

    [System.Serializable]
    public enum eAnimation { Idle, BattingReady, BowlingFast, RunningLoop, FieldBall, FielderThrowBall, BatterStance, RunnerStance, BatterShotSlog, BatterShotDrive, SuperIdle };
    [System.Serializable]
    public enum eAnimationTrigger { Idle, RunnerIdle, Cut, Cover, Hook, Flick, CowCorner, Straight, OffSide };

    public Cricketer MyCricketer
    {
        get
        {
            return cricketer;
        }
    }

    /// <summary>
    /// Runs once for each creator instance when Unity starts it.
    /// </summary>
    private void Start()
    {
        MasterCricketerList.Instance.PopulateList();
    }

    /// <summary>
    /// Applies the animator and kit pieces at once. The kit texture comes later, from the
    /// coroutine. The bat flag only picks the animator controller; no bat object is toggled here.
    /// </summary>
    public void Create(Cricketer c, SCDataTypes.KitCustomisationItem[] colors, SCDataTypes.KitCustomisationItem pattern, SCTeam team = null,  bool equipPad = false, bool equipHelmet = false, bool equipGloves = false, bool equipBat = false)
    {
        cricketer = c;

        // The prefab reference itself is used and set up, not an instantiated copy.
        if (kitCreator == null)
        {
            kitCreator = kitCreatorPrefab;
            kitCreator.Setup();
        }

        animator.runtimeAnimatorController = equipBat ? animatorBatter : animatorFielderBowler;

        SetPads(equipPad);
        SetHelmet(equipHelmet);
        SetGloves(equipGloves);

        // Changes to the material are deferred until kitCreator.SetKit finishes.
        StartCoroutine(ApplyKit(cricketer, colors, pattern, team));
    }

    /// <summary>
    /// Sets the layer on all children depth-first, then on the object itself, so the whole
    /// hierarchy ends up on one layer.
    /// </summary>
    void SetLayerRecursively(GameObject go, int layer)
    {
        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
        go.layer = layer;
    }

    /// <summary>
    /// Yielding the SetKit result lets Unity wait for it when it is a coroutine or yield
    /// instruction. KitTexture is read only after that.
    /// </summary>
    IEnumerator ApplyKit(Cricketer c, SCDataTypes.KitCustomisationItem[] colors, SCDataTypes.KitCustomisationItem pattern, SCTeam team = null)
    {
        yield return kitCreator.SetKit(c.PrefName(), c.GetInfoInt(SCCricketerInfo.CricketerInfoType.KitNumber), colors, pattern, team);

        if (materialBodyCopy)
        {
            // Copies the current material so other users of the template keep their texture. The
            // next call copies this copy.
            materialBodyCopy = Instantiate(materialBodyCopy);
            materialBodyCopy.name = c.FullName();

            materialBodyCopy.mainTexture = kitCreator.KitTexture;
            materialBodyCopy.mainTexture.name = c.FullName();

            foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderer)
            {
                // A separate copy per renderer, so changing one renderer's material leaves the
                // others alone.
                skinnedMeshRenderer.material = Instantiate(materialBodyCopy);
            }

            foreach (SkinnedMeshRenderer rend in thingsThatNeedRecolouring)
            {
                // Needs colors to hold at least two items. Reading rend.material gives that
                // renderer its own material copy.
                rend.material.SetColor("_Color", colors[0].GetColor());
                rend.material.SetColor("_Color2", colors[1].GetColor());
            }
        }

        yield return null;
    }

    /// <summary>
    /// Takes kit colours and pattern from the team and passes the team on to SetKit.
    /// </summary>
    public void Create(Cricketer c, SCTeam teamData, bool equipPad = false, bool equipHelmet = false, bool equipGloves = false, bool equipBat = false)
    {
        Create(c, teamData.GetKitColors(), teamData.GetKitPattern(), teamData, equipPad, equipHelmet, equipGloves, equipBat);
    }

    /// <summary>
    /// The clip name has to match the enum member name exactly.
    /// </summary>
    public void PlayAnimation(eAnimation animation)
    {
        if (animationControl)
            animationControl.Play(animation.ToString());
    }

    /// <summary>
    /// Repeating the current trigger does nothing. Otherwise the old trigger is reset first, so a
    /// queued one can't fire after the new one. Speed goes back to 1 in case it was changed.
    /// Without an animator, nothing is stored.
    /// </summary>
    public void SetAnimationTrigger(string trigger)
    {
        if (animator && lastAnimationTrigger != trigger)
        {
            ResetAnimationTrigger(lastAnimationTrigger);
            animator.SetTrigger(trigger);
            animator.speed = 1;
            lastAnimationTrigger = trigger;
        }
    }

    public void SetAnimationTrigger(eAnimationTrigger trigger)
    {
        SetAnimationTrigger(trigger.ToString());
    }

    public void ResetAnimationTrigger(string trigger)
    {
        // Null or empty names are skipped; this covers the first call, before any trigger has been
        // stored.
        if (animator && !string.IsNullOrEmpty(trigger))
        {
            animator.ResetTrigger(trigger);
        }
    }

    public void SetHelmet(bool shown)
    {
        if (helmet)
        {
            helmet.gameObject.SetActive(shown);
        }
    }

    public void SetGloves(bool shown)
    {
        if (gloveL)
            gloveL.gameObject.SetActive(shown);

        if (gloveR)
            gloveR.gameObject.SetActive(shown);
    }

    public void SetPads(bool shown)
    {
        if (padL)
            padL.gameObject.SetActive(shown);
        if (padR)
            padR.gameObject.SetActive(shown);
    }

    /// <summary>
    /// Only shoeL is checked, so shoeR has to be set whenever shoeL is.
    /// </summary>
    public void SetShoes(bool shown)
    {
        if (shoeL)
        {
            shoeL.gameObject.SetActive(shown);
            shoeR.gameObject.SetActive(shown);
        }
    }

    /// <summary>
    /// Maps the nationality string (exact, case-sensitive match) to a face preset. Unknown or empty
    /// nations get caucasianTanned, and two different nation groups share indianLight.
    /// </summary>
    public void SetSkin(Cricketer c)
    {
        SCDataTypes.CharacterCustomisation skin = null;

        string nation = c.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality);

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

        // Needs kitCreator, so it has to run after the first Create.
        kitCreator.SetFaceTexture(skin.faceTexture);
    }

    /// <summary>
    /// Swaps out any earlier hair. Only cricketers flagged Female get a ponytail, fixed to the neck
    /// bone at zero local offset and rotation.
    /// </summary>
    void SetHair(Cricketer c)
    {
        if (hairTransform != null)
        {
            // Destroy takes effect at the end of the frame. Clearing the field right away stops a
            // later call from using the dying object.
            Destroy(hairTransform.gameObject);
            hairTransform = null;
        }

        if (c.GetInfoBool(SCCricketerInfo.CricketerInfoType.Female))
        {
            hairTransform = Instantiate(Resources.Load<Transform>("Prefabs/PrefabHairPonytail"));
        }

        if (hairTransform != null)
        {
            hairTransform.SetParent(neck);
            hairTransform.localRotation = Quaternion.identity;
            hairTransform.localPosition = Vector3.zero;
        }
    }
}
