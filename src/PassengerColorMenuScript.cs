/*
 * Builds a passenger figure's look from child SpriteRenderers. It loads head and body sprites from
 * Resources, colours them, lets callers recolour single head parts or whole body colour groups,
 * saves those colours to PlayerPrefs and briefly enlarges a selected part. InitPassengerColors
 * sets up the head and then the body. UpdateHeadColors and UpdateBodyColors later reuse the
 * renderer lists those init methods built, so the init methods must run first. For each head or
 * body index, switch tables give default and alternate colours and sorting orders; for the body
 * they also say which renderers share a colour and a sprite, and saved PlayerPrefs colours
 * override the defaults. ScaleToBig enlarges one part, and Update shrinks it back frame by frame
 * through ScaleToNormal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PassengerColorMenuScript : MonoBehaviour
{
    /// <summary>
    /// Set only by InitPassengerColors when it is given two heads; every renderer lookup below goes
    /// through this object's transform children.
    /// </summary>
    public GameObject passenger = null;

    // HEAD ARTS
    public int maxVariationsHead;
    /// <summary>
    /// Set to 7 in Awake; it is the number of head children whose sprites are loaded. The per-head
    /// sorting tables also hold seven values, one per renderer.
    /// </summary>
    public int maxRendHead;
    /// <summary>
    /// Set by UpdateListDftColorValuesHead for the chosen head. Only the first this-many head
    /// renderers get colours, PlayerPrefs keys and default or alternate colours, so it must not
    /// exceed the length of either colour table.
    /// </summary>
    public int nroEnabledRendHead;
    public List<UnityEngine.SpriteRenderer> listRendHead = null;
    /// <summary>
    /// One RGB array per enabled head renderer, in renderer order. It serves as the fallback when
    /// no colour is saved in PlayerPrefs, and SetColorsToDft uses it.
    /// </summary>
    public List<float[]> listDftColorValueArraysHead = null;
    public List<float[]> listEx1ColorValueArraysHead = null;
    /// <summary>
    /// Rebuilt from PlayerPrefs each time a head is loaded. ChangeColor writes only to the
    /// renderers, so after an edit the live colour is the renderer's colour, not this list.
    /// </summary>
    public List<float[]> listCurrentColorValueArraysHead = null;
    /// <summary>
    /// Seven orders, one per head renderer by index. ScaleToNormal also restores them after an
    /// enlarged head part shrinks.
    /// </summary>
    public List<int> listSortingOrdersForRendHead = null;

    // BODY ARTS
    public int maxVariationsBody;
    public int maxRendBody;
    /// <summary>
    /// Set by InitGroupsOfBodyRends. It must equal the number of arrays in the body colour tables,
    /// because the colour loops index those tables by group.
    /// </summary>
    public int nroGroupsOfBodyRends;

    /// <summary>
    /// Nine lists in a fixed order of seven renderers each. Index 5 takes the shadow sprite, index
    /// 6 the static sprite, and indices 0 to 4 are the renderers that colour groups may use.
    /// </summary>
    public List<List<UnityEngine.SpriteRenderer>> listOfListRendBody = null;
    public List<UnityEngine.SpriteRenderer> listRendBody = null;
    public List<UnityEngine.SpriteRenderer> listRendArm1 = null;
    public List<UnityEngine.SpriteRenderer> listRendArm2 = null;
    public List<UnityEngine.SpriteRenderer> listRendForeArm1 = null;
    public List<UnityEngine.SpriteRenderer> listRendForeArm2 = null;
    public List<UnityEngine.SpriteRenderer> listRendLeg1 = null;
    public List<UnityEngine.SpriteRenderer> listRendLeg2 = null;
    public List<UnityEngine.SpriteRenderer> listRendShoe1 = null;
    public List<UnityEngine.SpriteRenderer> listRendShoe2 = null;

    /// <summary>
    /// Each inner list is one colour group. All its renderers get the same colour, and the colour
    /// of its first renderer is the one that is saved.
    /// </summary>
    public List<List<UnityEngine.SpriteRenderer>> listGroupsOfBodyRends = null;

    /// <summary>
    /// One row per colour group, made of 1s and 2s: a 1 gives one renderer its own sprite, and a 2
    /// gives the next two renderers the same sprite. The row must sum to the group's renderer
    /// count, and its length is the number of sprites taken from the group's folder.
    /// </summary>
    public List<List<int>> listCurrentBodyRendCounters = null;

    /// <summary>
    /// Default colour per body group, indexed like listGroupsOfBodyRends; the alternate and current
    /// lists below use the same indexing.
    /// </summary>
    public List<float[]> listDftColorValueArraysBodyGroups = null;
    public List<float[]> listEx1ColorValueArraysBodyGroups = null;
    public List<float[]> listCurrentColorValueArraysBodyGroups = null;

    // COMMON COLOR STUFF
    private float prevCompValueRed = -1.0f;
    /// <summary>
    /// These three fields hold the last colour ChangeColor applied. They start at -1 so that the
    /// first call goes through for any colour not made of -1 values.
    /// </summary>
    private float prevCompValueGreen = -1.0f;
    private float prevCompValueBlue = -1.0f;

    // ARTS COMMON TO BOTH PARTS
    private int _HEAD = 0;
    /// <summary>
    /// Main-part selectors compared in ChangeColor, the SetColorsTo methods and the scaling
    /// methods: 0 picks the head, 1 picks the body.
    /// </summary>
    private int _BODY = 1;

    // SHADOWS
    public GameObject ShadowPassengerGirl = null;

    // IN-GAME BIG DISPLAY
    public float scale = 1.5f;
    /// <summary>
    /// scale is the enlarged size and speed the amount removed from it per Update. ScaleToBig
    /// resets both to these values before each enlargement.
    /// </summary>
    public float speed = 0.1f;

    /// <summary>
    /// Sorting orders of the enlarged body group as they were before ScaleToBig raised them, stored
    /// in group order so ScaleToNormal can put them back by position.
    /// </summary>
    public List<int> listCurrentBikerRendBodyGroupSortingOrders = null;

    /// <summary>
    /// These indices tell Update which part to shrink. scaledToBig stays true until ScaleToNormal
    /// has restored that part's sorting orders.
    /// </summary>
    public int currentMainPartInd;
    public int currentHeadPartInd;
    public int currentBodyPartInd;
    public bool scaledToBig = false;

    /// <summary>
    /// Awake runs after serialized values are loaded, so these counts replace whatever the
    /// Inspector holds.
    /// </summary>
    public virtual void Awake()
    {
        maxRendHead = 7; // minus 1 for the shadow
        maxRendBody = 7;

        maxVariationsHead = 5;
        maxVariationsBody = 5;
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    /// <summary>
    /// Does nothing unless _howManyHeads is 2, and in that case it does not even assign passenger.
    /// The head must be set up first, because body setup ends in ExtraSettingsForGirl, which calls
    /// UpdateHeadColors on listRendHead; the head is therefore loaded twice here.
    /// </summary>
    public virtual void InitPassengerColors(GameObject _passenger, int _howManyHeads, int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd)
    {
        if (_howManyHeads == 2)
        {
            this.passenger = _passenger;
            InitPassengerHeadColors(_chosenHeadInd, _chosenBodyInd);
            InitPassengerBodyColors(_chosenCarInd, _chosenHeadInd, _chosenBodyInd);
        }
        else
        { }
    }

    #region IMPLEMENTATION-HEAD

    /// <summary>
    /// Builds listRendHead from the hierarchy, loads the head sprites, then colours and sorts them.
    /// UpdateHeadColors repeats this on the same renderers, so this method has to run once before
    /// it.
    /// </summary>
    public virtual void InitPassengerHeadColors(int _chosenHeadInd, int _chosenBodyInd)
    {
        this.listRendHead = new List<UnityEngine.SpriteRenderer>();
        this.listCurrentColorValueArraysHead = new List<float[]>();

        UpdateListDftColorValuesHead(_chosenHeadInd); // necessary for first init;

        string path = null;

        // Head 3 has its own sprite folder when it is paired with body 4. For example, head 3 with
        // body 4 loads "Heads/Head3/Girl/Head3-0" to "-6", while head 1 loads
        // "Heads/Head1/Head1-0" to "-6".
        if (_chosenHeadInd == 3 && _chosenBodyInd == 4)
        {
            path = "Heads/Head" + _chosenHeadInd + "/Girl/Head" + _chosenHeadInd + "-";
        }
        else
        {
            path = "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";
        }

        UnityEngine.SpriteRenderer r = null;

        for (int i = 0; i < this.maxRendHead; i++)
        {
            // Child 0 of the passenger is the head container, and its first seven children must
            // each carry a SpriteRenderer.
            r = (UnityEngine.SpriteRenderer)this.passenger.transform.GetChild(0).transform.GetChild(i).GetComponent(typeof(SpriteRenderer));
            // Resources.Load returns null when no sprite exists at the path, which leaves that
            // renderer blank.
            r.sprite = Resources.Load<Sprite>(path + i);
            this.listRendHead.Add(r);
        }

        // SET COLORS
        for (int i = 0; i < this.nroEnabledRendHead; i++)
            this.listCurrentColorValueArraysHead.Add(new float[3] {
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", this.listDftColorValueArraysHead[i][0]),
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", this.listDftColorValueArraysHead[i][1]),
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", this.listDftColorValueArraysHead[i][2])});

        // The loop above read each component under keys such as
        // "PassengerHeadInd2HeadPartInd1ColorComp:r", falling back to the table value (0.93 for
        // that key). Alpha is fixed at 1, and renderers past nroEnabledRendHead keep the colour
        // they already had.
        for (int i = 0; i < this.nroEnabledRendHead; i++)
            this.listRendHead[i].color = new UnityEngine.Color(this.listCurrentColorValueArraysHead[i][0], this.listCurrentColorValueArraysHead[i][1], this.listCurrentColorValueArraysHead[i][2], 1);

        // Runs after the sprites are in place; the orders come from the table chosen by
        // UpdateListDftColorValuesHead.
        UpdateListSortingOrdersForRendsHead();
    }

    /// <summary>
    /// Walks the order table rather than listRendHead, so listRendHead must hold at least as many
    /// renderers as the table has entries (seven).
    /// </summary>
    public virtual void UpdateListSortingOrdersForRendsHead()
    {
        for (int i = 0; i < listSortingOrdersForRendHead.Count; i++)
            listRendHead[i].sortingOrder = listSortingOrdersForRendHead[i];
    }

    /// <summary>
    /// Replaces the head tables for one head index and sets how many head renderers are coloured.
    /// In each case nroEnabledRendHead equals the length of both colour lists. An index outside 0
    /// to 4 leaves the tables empty and keeps the previous count.
    /// </summary>
    public virtual void UpdateListDftColorValuesHead(int _chosenHeadInd)
    {
        this.listDftColorValueArraysHead = new List<float[]>();
        this.listEx1ColorValueArraysHead = new List<float[]>();
        this.listSortingOrdersForRendHead = new List<int>();

        switch (_chosenHeadInd)
        {
            // Every case also gives seven sorting orders, one for each head renderer, including
            // those that are not coloured. Index 5 sits lowest at 20 and index 6 highest.
            case 0:
                {
                    this.nroEnabledRendHead = 4;
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.14f, 0.478f, 0.717f }); // Marine_1
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White

                    this.listDftColorValueArraysHead.Add(new float[3] { 0.14f, 0.478f, 0.717f }); // Marine_1
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.517f, 0.564f, 0.419f }); // Naples

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.95f, 0.5f, 0.0f }); // Red

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.95f, 0.5f, 0.0f }); // Red
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.3f, 0.63f, 0.36f }); // GreenCadium

                    // the order is not necessarily the same as above
                    this.listSortingOrdersForRendHead = new List<int> { 31, 31, 31, 31, 31, 20, 32 };
                }

                break;
            case 1:
                {
                    this.nroEnabledRendHead = 5;
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.773f, 0.945f, 0.875f }); // WhiteIce
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.68f, 0.7f, 0.2f }); // Olive
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.9f, 0.95f, 0.95f }); // FlashWhite
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.9f, 0.7f, 0.3f }); // Orange
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.67f, 0.478f, 0.717f }); // Marine_2

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.04f, 0.478f, 0.717f }); // Marine_1
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    // the order is not necessarily the same as above
                    this.listSortingOrdersForRendHead = new List<int> { 31, 31, 31, 31, 31, 20, 32 };
                }

                break;
            // Heads 2 and 4 raise renderer 3 to 32 and renderer 6 to 33; the other heads keep
            // renderer 3 level with the rest at 31.
            case 2:
                {
                    this.nroEnabledRendHead = 5;
                    this.listDftColorValueArraysHead.Add(new float[3] { 1.0f, 1.0f, 1.0f }); // White
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.93f, 0.46f, 0.46f }); // ElectricCoral
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.195f, 0.56f, 0.775f }); // ElectricMarine
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 1.0f, 1.0f, 1.0f }); // White

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.93f, 0.53f, 0.115f }); // Orange
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.23f, 0.815f, 0.24f }); // FlashGreen

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.5f, 0.5f, 0.5f }); // Grey
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    // the order is not necessarily the same as above
                    this.listSortingOrdersForRendHead = new List<int> { 31, 31, 31, 32, 31, 20, 33 };
                }

                break;
            case 3:
                {
                    // Only three renderers are coloured for this head, so only three PlayerPrefs
                    // keys per component are read and written for it.
                    this.nroEnabledRendHead = 3;
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.225f, 0.2f, 0.2f }); // BlackRussian
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.915f, 0.915f, 0.915f }); // SoftRollingStone
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.8f, 0.4f, 0.8f }); // Asalea

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.915f, 0.915f, 0.915f }); // SoftRollingStone
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    // the order is not necessarily the same as above
                    this.listSortingOrdersForRendHead = new List<int> { 31, 31, 31, 31, 31, 20, 32 };
                }

                break;
            case 4:
                {
                    this.nroEnabledRendHead = 5;
                    this.listDftColorValueArraysHead.Add(new float[3] { 1.0f, 1.0f, 1.0f }); // White
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.735f, 0.125f, 0.0f }); // Pomegranata
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.150f, 0.150f, 0.150f }); // VeryDarkGrey
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.600f, 0.600f, 0.600f }); // DarkGrey
                    this.listDftColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.95f, 0.95f, 0.4f }); // Tussock

                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.100f, 0.100f, 0.100f }); // VeryDarkGrey
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.100f, 0.100f, 0.100f }); // VeryDarkGrey
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.600f, 0.600f, 0.600f }); // DarkGrey
                    this.listEx1ColorValueArraysHead.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone

                    // the order is not necessarily the same as above
                    this.listSortingOrdersForRendHead = new List<int> { 31, 31, 31, 32, 31, 20, 33 };
                }

                break;
            default:
                { }

                break;
        }
    }

    /// <summary>
    /// Same steps as InitPassengerHeadColors, but it reuses the existing listRendHead, so the head
    /// must have been initialised before this is called.
    /// </summary>
    public virtual void UpdateHeadColors(int _chosenHeadInd, int _chosenBodyInd)
    {
        // A fresh list keeps arrays from the previous head out of the index positions of the new
        // one.
        this.listCurrentColorValueArraysHead = new List<float[]>();

        UpdateListDftColorValuesHead(_chosenHeadInd); // necessary for updates;

        NullifyAllHeadRends(); // necessary to control overlap of unused head ARTS

        string path = null;

        if (_chosenHeadInd == 3 && _chosenBodyInd == 4)
        {
            path = "Heads/Head" + _chosenHeadInd + "/Girl/Head" + _chosenHeadInd + "-";
        }
        else
        {
            path = "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";
        }

        // All seven renderers are reloaded, not just the enabled ones, so the sprite set always
        // matches the chosen head's folder.
        for (int i = 0; i < this.maxRendHead; i++)
            this.listRendHead[i].sprite = Resources.Load<Sprite>(path + i);

        // SET COLORS
        for (int i = 0; i < this.nroEnabledRendHead; i++)
            this.listCurrentColorValueArraysHead.Add(new float[3] {
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", this.listDftColorValueArraysHead[i][0]),
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", this.listDftColorValueArraysHead[i][1]),
                PlayerPrefs.GetFloat("PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", this.listDftColorValueArraysHead[i][2])});

        // Only the enabled renderers get colours; the rest keep what they had before the switch.
        for (int i = 0; i < this.nroEnabledRendHead; i++)
            this.listRendHead[i].color = new UnityEngine.Color(this.listCurrentColorValueArraysHead[i][0], this.listCurrentColorValueArraysHead[i][1], this.listCurrentColorValueArraysHead[i][2], 1);

        // Runs last so the new head's order table is applied to the new sprites.
        UpdateListSortingOrdersForRendsHead();
    }

    /// <summary>
    /// Clears only sprites; colours and sorting orders stay as they are.
    /// </summary>
    public virtual void NullifyAllHeadRends()
    {
        foreach (UnityEngine.SpriteRenderer rend in listRendHead)
        {
            rend.sprite = null;
        }
    }

    #endregion

    #region IMPLEMENTATION-BODY

    // *** beware, the init body groups is also called, while we change headInds only, because we need to assign the correct extra haze shine sprites for the girl, when chosing body 4 for head 3
    public virtual void InitPassengerBodyColors(int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd)
    {
        // Every call rebuilds the nine lists from scratch and refills them from the hierarchy, so
        // repeated calls never add the same renderer twice.
        this.listOfListRendBody = new List<List<UnityEngine.SpriteRenderer>>();

        this.listRendBody = new List<UnityEngine.SpriteRenderer>();
        this.listRendArm1 = new List<UnityEngine.SpriteRenderer>();
        this.listRendArm2 = new List<UnityEngine.SpriteRenderer>();
        this.listRendForeArm1 = new List<UnityEngine.SpriteRenderer>();
        this.listRendForeArm2 = new List<UnityEngine.SpriteRenderer>();
        this.listRendLeg1 = new List<UnityEngine.SpriteRenderer>();
        this.listRendLeg2 = new List<UnityEngine.SpriteRenderer>();
        this.listRendShoe1 = new List<UnityEngine.SpriteRenderer>();
        this.listRendShoe2 = new List<UnityEngine.SpriteRenderer>();

        // This order (body, arm1, arm2, forearm1, forearm2, leg1, leg2, shoe1, shoe2) must match
        // passenger children 1 to 9, the rows of the sorting table and the 1,2,2,2,2 shadow and
        // static counters.
        this.listOfListRendBody.Add(this.listRendBody);
        this.listOfListRendBody.Add(this.listRendArm1);
        this.listOfListRendBody.Add(this.listRendArm2);
        this.listOfListRendBody.Add(this.listRendForeArm1);
        this.listOfListRendBody.Add(this.listRendForeArm2);
        this.listOfListRendBody.Add(this.listRendLeg1);
        this.listOfListRendBody.Add(this.listRendLeg2);
        this.listOfListRendBody.Add(this.listRendShoe1);
        this.listOfListRendBody.Add(this.listRendShoe2);

        this.listCurrentColorValueArraysBodyGroups = new List<float[]>();

        // The default table must exist before the colour loop below, and the renderer lists must
        // be filled before any sprite loading.
        UpdateListDftColorValuesBody(_chosenBodyInd); // necessary for first init;
        ListAllBodyRends(); // necessary for first init;

        // Shadow and static sprites go to renderer indices 5 and 6. InitGroupsOfBodyRends must
        // come before LoadColorableSpritesToGroupsOfBodyRends, which reads the groups and counters
        // it builds.
        LoadShadowSpritesForBodyRends(_chosenBodyInd);
        LoadStaticSpritesForBodyRends(_chosenBodyInd);
        InitGroupsOfBodyRends(_chosenBodyInd);
        LoadColorableSpritesToGroupsOfBodyRends(_chosenBodyInd);

        // SET COLORS
        for (int i = 0; i < this.nroGroupsOfBodyRends; i++)
            this.listCurrentColorValueArraysBodyGroups.Add(new float[3] {
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", this.listDftColorValueArraysBodyGroups[i][0]),
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", this.listDftColorValueArraysBodyGroups[i][1]),
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", this.listDftColorValueArraysBodyGroups[i][2]) });

        // The loop above read keys such as "PassengerBodyInd1BodyGroupInd3ColorComp:g", with the
        // table value 0.535 as the fallback; this call paints every renderer of each group with
        // its array.
        ApplyColorValuesForGroupsOfBodyRends();

        // Sorting is set before ExtraSettingsForGirl, which lowers one renderer's freshly set
        // order for body 4.
        SetAllSortingOrdersForBodyRends(_chosenCarInd, _chosenBodyInd);

        // Runs last because it reloads the head, whose sprite path depends on the body index, and
        // because it adjusts what the steps above set.
        ExtraSettingsForGirl(_chosenHeadInd, _chosenBodyInd);
    }

    /// <summary>
    /// Assigns 63 orders, seven per list in listOfListRendBody order. The running index k crosses
    /// list boundaries: the arm1 static renderer (row 1, index 6) is k = 13, which gets 48, or 41
    /// for body 3.
    /// </summary>
    public virtual void SetAllSortingOrdersForBodyRends(int _chosenCarInd, int _chosenBodyInd)
    {
        List<int> listOrders = null;

        // Body 3 gets a separate table that differs only in the arm1 index-6 entry.
        if (_chosenBodyInd == 3) // no Underwear sprite for Black Devil
            listOrders = new List<int>() { 39, 39, 39, 39, 39, 35, 40, // BODY
                                                        47, 47, 47, 47, 47, 35, 41, // ARM1
                                                        19, 19, 19, 19, 19, 15, 20, // ARM2
                                                        45, 45, 45, 45, 45, 35, 46, // FOREARM1
                                                        17, 17, 17, 17, 17, 15, 18, // FOREARM2
                                                        37, 37, 37, 37, 37, 35, 38, // LEG1
                                                        21, 21, 21, 21, 21, 15, 22, // LEG2
                                                        43, 43, 43, 43, 43, 35, 44, // SHOE1
                                                        23, 23, 23, 23, 23, 15, 24 }; // SHOE2
        else
            listOrders = new List<int>() { 39, 39, 39, 39, 39, 35, 40, // BODY
                                                        47, 47, 47, 47, 47, 35, 48, // ARM1
                                                        19, 19, 19, 19, 19, 15, 20, // ARM2
                                                        45, 45, 45, 45, 45, 35, 46, // FOREARM1
                                                        17, 17, 17, 17, 17, 15, 18, // FOREARM2
                                                        37, 37, 37, 37, 37, 35, 38, // LEG1
                                                        21, 21, 21, 21, 21, 15, 22, // LEG2
                                                        43, 43, 43, 43, 43, 35, 44, // SHOE1
                                                        23, 23, 23, 23, 23, 15, 24 }; // SHOE2
        // k only ever grows, so the table must hold exactly as many values as there are renderers
        // across the nine lists (9 × 7 = 63).
        int k = 0;
        foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listOfListRendBody)
        {
            foreach (UnityEngine.SpriteRenderer rend in rendlist)
            {
                rend.sortingOrder = listOrders[k];
                k++;
            }
        }
    }

    /// <summary>
    /// For each group it loads every sprite under "Bodies/Body&lt;n&gt;/Group&lt;i&gt;" and hands
    /// them out by the counter row. The folder must hold at least as many sprites as the row has
    /// entries, and the order Resources.LoadAll returns decides which sprite goes where.
    /// </summary>
    public virtual void LoadColorableSpritesToGroupsOfBodyRends(int _chosenBodyInd)
    {
        int i = 0;

        foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listGroupsOfBodyRends)
        {
            // Passing typeof(Sprite) makes LoadAll return only Sprite assets, which is what allows
            // the casts in the next loop.
            UnityEngine.Object[] spritearray = Resources.LoadAll("Bodies/Body" + _chosenBodyInd + "/Group" + i, typeof(Sprite));

            List<Sprite> spritelist = new List<Sprite>();
            foreach (UnityEngine.Object o in spritearray)
                spritelist.Add((UnityEngine.Sprite)o);

            // Row i of the counters goes with group i and folder Group<i>; a row whose values sum
            // to less than the group's size would push k past the end of the row.
            List<int> groupCounters = listCurrentBodyRendCounters[i];

            int k = 0;
            int pairHalf = 0;

            // k is the sprite and counter index. pairHalf tracks whether the first renderer of a pair has
            // already been given the sprite, so the pair's second renderer reuses the same sprite
            // and then k advances.
            foreach (UnityEngine.SpriteRenderer rend in listGroupsOfBodyRends[i])
            {
                // Example for body 0, group 1 with counters {2,1,2,2}: Arm1[0] and Arm2[0] take
                // sprite 0, Body[1] takes sprite 1, the two legs take sprite 2 and the two shoes
                // sprite 3, giving seven renderers from four sprites.
                if (groupCounters[k] == 1)
                {
                    rend.sprite = spritelist[k];
                    k++;
                }
                else if (groupCounters[k] == 2)
                {
                    if (pairHalf == 0)
                    {
                        rend.sprite = spritelist[k];
                        pairHalf++;
                    }
                    else if (pairHalf == 1)
                    {
                        rend.sprite = spritelist[k];
                        k++;
                        pairHalf = 0;
                    }
                }
            }

            // i moves on once per group, keeping the folder name, counter row and group aligned.
            i++;
        }
    }

    /// <summary>
    /// Appends nroGroupsOfBodyRends empty groups, so it depends on InitGroupsOfBodyRends having
    /// just created an empty outer list and set the count.
    /// </summary>
    public virtual void InitListGroupsOfBodyRends()
    {
        for (int i = 0; i < this.nroGroupsOfBodyRends; i++)
        {
            this.listGroupsOfBodyRends.Add(new List<UnityEngine.SpriteRenderer>());
        }
    }

    /// <summary>
    /// Chooses, per body index, which of the colourable renderers share a colour and how their
    /// sprites pair up. Renderers left out of every group get no group sprite and no group colour;
    /// after NullifyAllBodyRends they stay blank.
    /// </summary>
    public virtual void InitGroupsOfBodyRends(int _chosenBodyInd)
    {
        this.listGroupsOfBodyRends = new List<List<UnityEngine.SpriteRenderer>>();
        switch (_chosenBodyInd)
        {
            case 0:
                {
                    // Body 0 has three groups: five renderers with counters 1+2+2, seven with
                    // 2+1+2+2, and the two forearms with 2; each row sums to its group's size.
                    this.nroGroupsOfBodyRends = 3;
                    this.InitListGroupsOfBodyRends();
                    listGroupsOfBodyRends[0].Add(this.listRendBody[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendLeg1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendLeg2[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendShoe1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendShoe2[0]);

                    listGroupsOfBodyRends[1].Add(this.listRendArm1[0]);
                    listGroupsOfBodyRends[1].Add(this.listRendArm2[0]);
                    listGroupsOfBodyRends[1].Add(this.listRendBody[1]);
                    listGroupsOfBodyRends[1].Add(this.listRendLeg1[1]);
                    listGroupsOfBodyRends[1].Add(this.listRendLeg2[1]);
                    listGroupsOfBodyRends[1].Add(this.listRendShoe1[1]);
                    listGroupsOfBodyRends[1].Add(this.listRendShoe2[1]);

                    listGroupsOfBodyRends[2].Add(this.listRendForeArm1[0]);
                    listGroupsOfBodyRends[2].Add(this.listRendForeArm2[0]);

                    // ensure only unique SpriteRenderers in these lists, otherwise spritearray, spritelist & random generation does not work properly

                    listCurrentBodyRendCounters = new List<List<int>>() // counter for each group of sprites
                    {
                        new List<int>() { 1, 2, 2 },
                        new List<int>() { 2, 1, 2, 2 },
                        new List<int>() { 2 }
                    };
                }

                break;
            case 1:
                {
                    // Body 1 group 0 has counters {2,1}: the two arms share sprite 0 and Body[0]
                    // takes sprite 1. The three shoe depths each form their own group, so each can
                    // be coloured separately.
                    this.nroGroupsOfBodyRends = 6;
                    this.InitListGroupsOfBodyRends();

                    // ensure only unique SpriteRenderers in these lists, otherwise spritearray, spritelist & random generation does not work properly

                    listGroupsOfBodyRends[0].Add(this.listRendArm1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendArm2[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendBody[0]);

                    listGroupsOfBodyRends[1].Add(this.listRendArm1[1]);
                    listGroupsOfBodyRends[1].Add(this.listRendArm2[1]);

                    listGroupsOfBodyRends[2].Add(this.listRendForeArm1[0]);
                    listGroupsOfBodyRends[2].Add(this.listRendForeArm2[0]);

                    listGroupsOfBodyRends[3].Add(this.listRendLeg1[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendLeg2[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendShoe1[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendShoe2[0]);

                    listGroupsOfBodyRends[4].Add(this.listRendShoe1[1]);
                    listGroupsOfBodyRends[4].Add(this.listRendShoe2[1]);

                    listGroupsOfBodyRends[5].Add(this.listRendShoe1[2]);
                    listGroupsOfBodyRends[5].Add(this.listRendShoe2[2]);

                    listCurrentBodyRendCounters = new List<List<int>>() // counter for each group of sprites
                    {
                        new List<int>() { 2, 1 },
                        new List<int>() { 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2, 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2 }
                    };
                }

                break;
            case 2:
                {
                    // Body 2 puts arms, Body[0] and forearms in one group with counters {2,1,2},
                    // and gives Body[1] a group of its own.
                    this.nroGroupsOfBodyRends = 6;
                    this.InitListGroupsOfBodyRends();

                    // ensure only unique SpriteRenderers in these lists, otherwise spritearray, spritelist & random generation does not work properly

                    listGroupsOfBodyRends[0].Add(this.listRendArm1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendArm2[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendBody[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendForeArm1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendForeArm2[0]);

                    listGroupsOfBodyRends[1].Add(this.listRendBody[1]);

                    listGroupsOfBodyRends[2].Add(this.listRendForeArm1[1]);
                    listGroupsOfBodyRends[2].Add(this.listRendForeArm2[1]);

                    listGroupsOfBodyRends[3].Add(this.listRendLeg1[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendLeg2[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendShoe1[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendShoe2[0]);

                    listGroupsOfBodyRends[4].Add(this.listRendShoe1[1]);
                    listGroupsOfBodyRends[4].Add(this.listRendShoe2[1]);

                    listGroupsOfBodyRends[5].Add(this.listRendShoe1[2]);
                    listGroupsOfBodyRends[5].Add(this.listRendShoe2[2]);

                    listCurrentBodyRendCounters = new List<List<int>>() // counter for each group of sprites
                    {
                        new List<int>() { 2, 1, 2 },
                        new List<int>() { 1 },
                        new List<int>() { 2 },
                        new List<int>() { 2, 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2 }
                    };
                }

                break;
            case 3:
                {
                    // Body 3 gives Body[0], Body[1] and Body[2] one group each, so each gets its
                    // own colour; Body[2] is used by no other body.
                    this.nroGroupsOfBodyRends = 8;
                    this.InitListGroupsOfBodyRends();

                    // ensure only unique SpriteRenderers in these lists, otherwise spritearray, spritelist & random generation does not work properly

                    listGroupsOfBodyRends[0].Add(this.listRendBody[0]);
                    listGroupsOfBodyRends[1].Add(this.listRendBody[1]);
                    listGroupsOfBodyRends[2].Add(this.listRendBody[2]);

                    listGroupsOfBodyRends[3].Add(this.listRendArm1[0]);
                    listGroupsOfBodyRends[3].Add(this.listRendArm2[0]);

                    listGroupsOfBodyRends[4].Add(this.listRendForeArm1[0]);
                    listGroupsOfBodyRends[4].Add(this.listRendForeArm2[0]);

                    listGroupsOfBodyRends[5].Add(this.listRendLeg1[0]);
                    listGroupsOfBodyRends[5].Add(this.listRendLeg2[0]);
                    listGroupsOfBodyRends[5].Add(this.listRendShoe1[0]);
                    listGroupsOfBodyRends[5].Add(this.listRendShoe2[0]);

                    listGroupsOfBodyRends[6].Add(this.listRendShoe1[1]);
                    listGroupsOfBodyRends[6].Add(this.listRendShoe2[1]);

                    listGroupsOfBodyRends[7].Add(this.listRendShoe1[2]);
                    listGroupsOfBodyRends[7].Add(this.listRendShoe2[2]);

                    listCurrentBodyRendCounters = new List<List<int>>() // counter for each group of sprites
                    {
                        new List<int>() { 1 },
                        new List<int>() { 1 },
                        new List<int>() { 1 },
                        new List<int>() { 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2, 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2 }
                    };
                }

                break;
            case 4:
                {
                    // Body 4 group 0 has counters {2,1,1}: the arms share sprite 0, Body[0] takes
                    // sprite 1 and Body[1] takes sprite 2. Body[1] is group 0 index 3, the
                    // renderer that ExtraSettingsForGirl hinges.
                    this.nroGroupsOfBodyRends = 5;
                    this.InitListGroupsOfBodyRends();

                    // ensure only unique SpriteRenderers in these lists, otherwise spritearray, spritelist & random generation does not work properly
                    listGroupsOfBodyRends[0].Add(this.listRendArm1[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendArm2[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendBody[0]);
                    listGroupsOfBodyRends[0].Add(this.listRendBody[1]);

                    listGroupsOfBodyRends[1].Add(this.listRendForeArm1[0]);
                    listGroupsOfBodyRends[1].Add(this.listRendForeArm2[0]);

                    listGroupsOfBodyRends[2].Add(this.listRendLeg1[0]);
                    listGroupsOfBodyRends[2].Add(this.listRendLeg2[0]);
                    listGroupsOfBodyRends[2].Add(this.listRendShoe1[0]);
                    listGroupsOfBodyRends[2].Add(this.listRendShoe2[0]);

                    listGroupsOfBodyRends[3].Add(this.listRendShoe1[1]);
                    listGroupsOfBodyRends[3].Add(this.listRendShoe2[1]);

                    listGroupsOfBodyRends[4].Add(this.listRendShoe1[2]);
                    listGroupsOfBodyRends[4].Add(this.listRendShoe2[2]);

                    listCurrentBodyRendCounters = new List<List<int>>() // counter for each group of sprites
                    {
                        new List<int>() { 2, 1, 1 },
                        new List<int>() { 2 },
                        new List<int>() { 2, 2 },
                        new List<int>() { 2 },
                        new List<int>() { 2 }
                    };
                }

                break;
            // An unknown index leaves the outer list empty and keeps the previous group count and
            // counter rows.
            default:
                { }

                break;
        }
    }

    /// <summary>
    /// Each case holds as many arrays as that body has groups (3, 6, 6, 8 and 5 for bodies 0 to 4),
    /// and both tables use group order.
    /// </summary>
    public virtual void UpdateListDftColorValuesBody(int _chosenBodyInd)
    {
        this.listDftColorValueArraysBodyGroups = new List<float[]>();
        this.listEx1ColorValueArraysBodyGroups = new List<float[]>();

        switch (_chosenBodyInd)
        {
            case 0:
                {
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.14f, 0.478f, 0.717f }); // Marine_1
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.14f, 0.478f, 0.717f }); //  Marine_1

                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.8f, 0.55f, 0.24f }); //  Copperish
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.8f, 0.55f, 0.24f }); //  Copperish
                }

                break;
            case 1:
                {
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.25f, 0.25f, 0.25f }); // Charcoal
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.335f, 0.535f, 0.735f }); // Biscay
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.725f, 0.725f, 0.725f }); // Silver
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.32f, 0.32f, 0.32f }); // DarkJungle

                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.85f, 0.31f, 0.36f }); // CarminePink
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.975f, 0.975f, 0.975f }); // White
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.465f, 0.635f, 0.775f }); // FrenchSky
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.200f, 0.200f, 0.200f }); // Mirage
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.540f, 0.380f, 0.250f }); // Flax
                }

                break;
            case 2:
                {
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.460f, 0.58f, 0.160f }); // HocteraGreen
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.925f, 0.275f, 0.16f }); // RedOrange
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.415f, 0.545f, 0.74f }); // GlaucousScale
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.7f, 0.7f, 0.7f }); // PerianWinkle
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.380f, 0.290f, 0.240f }); // Oak

                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.05f, 0.478f, 0.717f }); //  Marine_2
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.25f, 0.725f, 0.46f }); // VerdantShade
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.9f, 0.375f, 0.4f }); // Brick
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.725f, 0.725f, 0.725f }); // Silver
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.633f, 0.238f, 0.21f }); // RainbowObscuraGold
                }

                break;
            case 3:
                {
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.26f, 0.56f, 0.85f }); // Frisbee
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.925f, 0.275f, 0.16f }); // RedOrange
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.9f, 0.9f, 0.9f }); // Brilliance
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.89f, 0.865f, 0.87f }); // RockyMountainVoltar
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.520f, 0.330f, 0.190f }); // Russet
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.81f, 0.82f, 0.815f }); // FrenchPass
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.180f, 0.180f, 0.180f }); // Haiti

                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.475f, 0.41f, 0.56f }); // GrayCluster
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.25f, 0.725f, 0.46f }); // VerdantShade
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.9f, 0.9f, 0.9f }); // Brilliance
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.86f, 0.86f, 0.63f }); // Parchment
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.430f, 0.630f, 0.79f }); // ScypheScyth
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.78f, 0.78f, 0.78f }); // FrenchPass
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.500f, 0.375f, 0.250f }); // Flax
                }

                break;
            case 4:
                {
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.9f, 0.9f, 0.9f }); // Brilliance
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.765f, 0.485f, 0.627f }); // ViolettPale
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.370f, 0.437f, 0.830f }); // MuurLaurel
                    this.listDftColorValueArraysBodyGroups.Add(new float[3] { 0.500f, 0.370f, 0.250f }); // Flax

                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.875f, 0.830f, 0.640f }); // Parchment
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.815f, 0.585f, 0.585f }); // SkinTone                
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.415f, 0.545f, 0.740f }); // GlaucousScale
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.825f, 0.825f, 0.825f }); // PerianWinkle
                    this.listEx1ColorValueArraysBodyGroups.Add(new float[3] { 0.860f, 0.290f, 0.260f }); // CarminePink
                }

                break;
            default:
                { }

                break;
        }
    }

    /// <summary>
    /// Same pipeline as InitPassengerBodyColors but on the existing renderer lists, so the body
    /// must have been initialised first.
    /// </summary>
    public virtual void UpdateBodyColors(int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd)
    {
        this.listCurrentColorValueArraysBodyGroups = new List<float[]>();

        UpdateListDftColorValuesBody(_chosenBodyInd);
        // For example, moving from body 3 to body 0 would otherwise leave Body[2] showing its
        // group sprite, because body 0 never assigns that renderer.
        NullifyAllBodyRends(); // necessary to control overlap of unused body ARTS

        LoadShadowSpritesForBodyRends(_chosenBodyInd);
        LoadStaticSpritesForBodyRends(_chosenBodyInd);
        InitGroupsOfBodyRends(_chosenBodyInd);
        LoadColorableSpritesToGroupsOfBodyRends(_chosenBodyInd);

        // SET COLORS
        for (int i = 0; i < this.nroGroupsOfBodyRends; i++)
            this.listCurrentColorValueArraysBodyGroups.Add(new float[3] {
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", this.listDftColorValueArraysBodyGroups[i][0]),
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", this.listDftColorValueArraysBodyGroups[i][1]),
            PlayerPrefs.GetFloat("PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", this.listDftColorValueArraysBodyGroups[i][2]) });

        // Applies the values just read; listCurrentColorValueArraysBodyGroups was recreated above,
        // so it holds exactly one array per group.
        ApplyColorValuesForGroupsOfBodyRends();

        SetAllSortingOrdersForBodyRends(_chosenCarInd, _chosenBodyInd);

        // Runs for every body, which also reloads the head and removes or freezes the body 4
        // extras when another body is chosen.
        ExtraSettingsForGirl(_chosenHeadInd, _chosenBodyInd);
    }

    /// <summary>
    /// Reloads the head for the given pair, then handles the extras for body 4, or removes them for
    /// any other body.
    /// </summary>
    public virtual void ExtraSettingsForGirl(int _chosenHeadInd, int _chosenBodyInd)
    {
        // The head's sprite folder depends on the body, so the head is reloaded here for every
        // body change, not only for body 4.
        UpdateHeadColors(_chosenHeadInd, _chosenBodyInd);

        if (_chosenBodyInd == 4) // in paint menu shift Girl elbow sprite, so arm looks flat on back wall
        {
            // gameObject.rigidbody is the Rigidbody shortcut property. The body and hinge are
            // added once and kept on later calls, which only toggle isKinematic.
            if (!listGroupsOfBodyRends[0][3].gameObject.rigidbody)
            {
                // This renderer is listRendBody[1], the one the else branch below freezes when
                // another body is chosen.
                Rigidbody rb = (Rigidbody)listGroupsOfBodyRends[0][3].gameObject.AddComponent(typeof(Rigidbody)); // add rb to hand-like forearm
                // The hinge connects to the Rigidbody on the renderer's parent object.
                Rigidbody parentRb = (Rigidbody)listGroupsOfBodyRends[0][3].gameObject.transform.parent.gameObject.GetComponent(typeof(Rigidbody)); // connect to back-arm-forearm rigidbody
                HingeJoint hj = (HingeJoint)rb.gameObject.AddComponent(typeof(HingeJoint));
                rb.mass = 9.0f;
                rb.drag = 0.0f;
                rb.angularDrag = 0.0f;
                // Freezing Z position and rotation about X and Y leaves rotation about Z, so the
                // piece swings in the sprite plane.
                rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hj.connectedBody = parentRb;
                // Anchor and connected anchor use the same local point, so the pivot sits at that
                // offset on both bodies.
                hj.anchor = new Vector3(0.18f, 0.32f, 0.0f);
                hj.connectedAnchor = new Vector3(0.18f, 0.32f, 0.0f);
            }
            // Another body may have held the piece still; it swings again for this one.
            listGroupsOfBodyRends[0][3].gameObject.rigidbody.isKinematic = false;

            // In this scene the shadow object is created only while none exists, but the sorting
            // order, just reset, drops by one on every call.
            if (Application.loadedLevelName == "MenuPaintDriver") // in the driver's paint screen apply the halo Sprite only once
            {
                // Unity's overloaded equality makes a destroyed object compare equal to null, so a
                // shadow removed by the else branch lets a new one be created here on a later
                // call.
                if (ShadowPassengerGirl == null)
                {
                    ShadowPassengerGirl = new GameObject("ShadowPassengerGirl");
                    ShadowPassengerGirl.transform.SetParent(listGroupsOfBodyRends[0][3].transform); // mind the Symmetry between Masculine and Feminine bodies, RownGirl.Arms[5]    
                    ShadowPassengerGirl.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    ShadowPassengerGirl.transform.localRotation = Quaternion.identity;
                    UnityEngine.SpriteRenderer girlshadow_SR = (UnityEngine.SpriteRenderer)ShadowPassengerGirl.AddComponent(typeof(UnityEngine.SpriteRenderer));
                    girlshadow_SR.sprite = Resources.Load<Sprite>("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
                }
                // The order was set just before by SetAllSortingOrdersForBodyRends, so for body 4
                // the body row's index 1 goes from 39 to 38.
                listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3].sortingOrder - 1;
            }
            else if (Application.loadedLevelName == "MenuSelectBike" || Application.loadedLevelName == "MenuPaintBike") // always apply halo Sprite in Biker's Bike menus, change for each different biker, CamCustomizeBike
            {
                // In these two scenes a new shadow object is made on every call, parented to the
                // same renderer and loading "Bodies/Body4/Extras/ShadowGirl".
                ShadowPassengerGirl = new GameObject("ShadowPassengerGirl");
                ShadowPassengerGirl.transform.SetParent(listGroupsOfBodyRends[0][3].transform); // mind the Symmetry between Masculine and Feminine bodies, RownGirl.Arms[5]    
                ShadowPassengerGirl.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                ShadowPassengerGirl.transform.localRotation = Quaternion.identity;
                UnityEngine.SpriteRenderer girlshadow_SR = (UnityEngine.SpriteRenderer)ShadowPassengerGirl.AddComponent(typeof(UnityEngine.SpriteRenderer));
                girlshadow_SR.sprite = Resources.Load<Sprite>("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
                // Same one-step drop as in the driver screen, taken from the order just set (39 to
                // 38).
                listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3].sortingOrder - 1;
            }
        }
        else // don't apply halo Sprite in non-Girl bodies, any scene
        {
            // Destroy takes effect at the end of the frame. The renderer below is listRendBody[1],
            // the same object body 4 hinged as group 0 index 3.
            if (ShadowPassengerGirl != null)
                Destroy(ShadowPassengerGirl);
            // The swinging piece's renderer is reused by the other bodies, so it is held still.
            if (this.listRendBody[1].gameObject.rigidbody)
                this.listRendBody[1].gameObject.rigidbody.isKinematic = true;
        }
    }

    /// <summary>
    /// Clears sprites on all 63 body renderers, including shadow and static slots; colours and
    /// sorting orders are left as they were.
    /// </summary>
    public virtual void NullifyAllBodyRends()
    {
        foreach (List<SpriteRenderer> rendlist in this.listOfListRendBody)
        {
            foreach (UnityEngine.SpriteRenderer rend in rendlist)
            {
                rend.sprite = null;
            }
        }
    }

    /// <summary>
    /// Loads one shadow sprite into index 5 of each of the nine lists. Paired lists share one file:
    /// Shadow-0 for the body, Shadow-1 for both arms, Shadow-2 for both forearms, Shadow-3 for both
    /// legs and Shadow-4 for both shoes.
    /// </summary>
    public virtual void LoadShadowSpritesForBodyRends(int _chosenBodyInd)
    {
        string path = "Bodies/Body" + _chosenBodyInd + "/" + "Shadow-";

        // The counters 1,2,2,2,2 consume exactly nine lists (1 + 4 × 2); with more lists, i would
        // run past the end.
        List<int> counters = new List<int>() { 1, 2, 2, 2, 2 };

        int i = 0;
        int pairHalf = 0;

        foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listOfListRendBody)
        {
            if (counters[i] == 1)
            {
                rendlist[5].sprite = Resources.Load<Sprite>(path + i);
                i++;
            }
            else if (counters[i] == 2)
            {
                if (pairHalf == 0)
                {
                    rendlist[5].sprite = Resources.Load<Sprite>(path + i);
                    pairHalf++;
                }
                else if (pairHalf == 1)
                {
                    rendlist[5].sprite = Resources.Load<Sprite>(path + i);
                    i++;
                    pairHalf = 0;
                }
            }
        }
    }

    /// <summary>
    /// Same pairing scheme as the shadow loader, writing index 6 from "Static-0" to "Static-4".
    /// </summary>
    public virtual void LoadStaticSpritesForBodyRends(int _chosenBodyInd)
    {
        string path = "Bodies/Body" + _chosenBodyInd + "/" + "Static-";

        List<int> counters = new List<int>() { 1, 2, 2, 2, 2 };

        int i = 0;
        int pairHalf = 0;

        foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listOfListRendBody)
        {
            if (counters[i] == 1)
            {
                rendlist[6].sprite = Resources.Load<Sprite>(path + i);
                i++;
            }
            else if (counters[i] == 2)
            {
                if (pairHalf == 0)
                {
                    rendlist[6].sprite = Resources.Load<Sprite>(path + i);
                    pairHalf++;
                }
                else if (pairHalf == 1)
                {
                    rendlist[6].sprite = Resources.Load<Sprite>(path + i);
                    i++;
                    pairHalf = 0;
                }
            }
        }
    }

    /// <summary>
    /// Fills each of the nine lists with seven renderers from passenger child 1 + i. The fixed 7
    /// matches the sorting-table rows and the shadow and static indices 5 and 6.
    /// </summary>
    public virtual void ListAllBodyRends()
    {
        UnityEngine.SpriteRenderer r = null;

        for (int i = 0; i < this.listOfListRendBody.Count; i++)
            for (int j = 0; j < 7; j++)
            {
                // The cast needs every one of those children to carry a SpriteRenderer.
                r = (UnityEngine.SpriteRenderer)this.passenger.transform.GetChild(1 + i).transform.GetChild(j).GetComponent(typeof(SpriteRenderer));
                this.listOfListRendBody[i].Add(r);
            }
    }

    /// <summary>
    /// Group i gets array i from listCurrentColorValueArraysBodyGroups, with alpha 1, so that list
    /// needs at least one array per group.
    /// </summary>
    public virtual void ApplyColorValuesForGroupsOfBodyRends()
    {
        int i = 0;

        foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listGroupsOfBodyRends)
        {
            foreach (UnityEngine.SpriteRenderer rend in rendlist)
            {
                rend.color = new UnityEngine.Color(this.listCurrentColorValueArraysBodyGroups[i][0],
                                                                                this.listCurrentColorValueArraysBodyGroups[i][1],
                                                                                this.listCurrentColorValueArraysBodyGroups[i][2],
                                                                                1);
            }

            i++;
        }
    }

    #endregion

    // the following changes colors 1-to-1 on single part-sprites
    public virtual void ChangeColor(int currentMainPartInd, int currentXPartInd, float compValueRed, float compValueGreen, float compValueBlue)
    {
        // The last colour is cached across all parts, so sending the same RGB right after, even
        // for a different part, changes nothing; for example, painting head part 0 and then head
        // part 1 with (1, 0, 0) recolours only part 0.
        if ((compValueRed != this.prevCompValueRed) || (compValueGreen != this.prevCompValueGreen) || (compValueBlue != this.prevCompValueBlue))
        {
            this.prevCompValueRed = compValueRed;
            this.prevCompValueGreen = compValueGreen;
            this.prevCompValueBlue = compValueBlue;

            UnityEngine.Color prev = new UnityEngine.Color();
            UnityEngine.Color next = new UnityEngine.Color();

            // The head changes one renderer at currentXPartInd; the body branch below recolours
            // every renderer in group currentXPartInd.
            if (currentMainPartInd == this._HEAD)
            {
                prev = this.listRendHead[currentXPartInd].color;
                next = new UnityEngine.Color(compValueRed, compValueGreen, compValueBlue, 1);
                this.listRendHead[currentXPartInd].color = next;
            }
            else if (currentMainPartInd == this._BODY)
            {
                // Group members always share a colour, so the first renderer stands for the group.
                prev = this.listGroupsOfBodyRends[currentXPartInd][0].color;
                next = new UnityEngine.Color(compValueRed, compValueGreen, compValueBlue, 1);

                foreach (UnityEngine.SpriteRenderer rend in this.listGroupsOfBodyRends[currentXPartInd])
                    rend.color = next;
            }
        }
        else
        { }
    }

    /// <summary>
    /// Writes the default table to the renderers only; nothing is saved until UpdatePlayerPrefsHead
    /// or UpdatePlayerPrefsBody reads the renderer colours back.
    /// </summary>
    public virtual void SetColorsToDft(int currentMainPartInd)
    {
        if (currentMainPartInd == this._HEAD)
        {
            // Head renderers past nroEnabledRendHead are left unchanged.
            for (int i = 0; i < this.nroEnabledRendHead; i++)
                this.listRendHead[i].color = new UnityEngine.Color(this.listDftColorValueArraysHead[i][0], this.listDftColorValueArraysHead[i][1], this.listDftColorValueArraysHead[i][2], 1);
        }
        else if (currentMainPartInd == this._BODY)
        {
            int i = 0;

            foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listGroupsOfBodyRends)
            {
                foreach (UnityEngine.SpriteRenderer rend in rendlist)
                {
                    rend.color = new UnityEngine.Color(this.listDftColorValueArraysBodyGroups[i][0],
                                                                                this.listDftColorValueArraysBodyGroups[i][1],
                                                                                this.listDftColorValueArraysBodyGroups[i][2],
                                                                                1);
                }

                i++;
            }
        }
    }

    /// <summary>
    /// Same as SetColorsToDft but from the alternate tables, which have the same lengths as the
    /// default tables for every head and body.
    /// </summary>
    public virtual void SetColorsToEx1(int currentMainPartInd)
    {
        if (currentMainPartInd == this._HEAD)
        {
            for (int i = 0; i < this.nroEnabledRendHead; i++)
                this.listRendHead[i].color = new UnityEngine.Color(this.listEx1ColorValueArraysHead[i][0], this.listEx1ColorValueArraysHead[i][1], this.listEx1ColorValueArraysHead[i][2], 1);
        }
        else if (currentMainPartInd == this._BODY)
        {
            int i = 0;

            foreach (List<UnityEngine.SpriteRenderer> rendlist in this.listGroupsOfBodyRends)
            {
                foreach (UnityEngine.SpriteRenderer rend in rendlist)
                {
                    rend.color = new UnityEngine.Color(this.listEx1ColorValueArraysBodyGroups[i][0],
                                                                                this.listEx1ColorValueArraysBodyGroups[i][1],
                                                                                this.listEx1ColorValueArraysBodyGroups[i][2],
                                                                                1);
                }

                i++;
            }
        }
    }

    /// <summary>
    /// Saves the live renderer colours under the same keys the head loaders read, then stores the
    /// chosen head index.
    /// </summary>
    public virtual void UpdatePlayerPrefsHead(int _chosenPassengerHeadInd)
    {
        for (int i = 0; i < this.nroEnabledRendHead; i++)
        {
            PlayerPrefs.SetFloat("PassengerHeadInd" + _chosenPassengerHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", this.listRendHead[i].color.r);
            PlayerPrefs.SetFloat("PassengerHeadInd" + _chosenPassengerHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", this.listRendHead[i].color.g);
            PlayerPrefs.SetFloat("PassengerHeadInd" + _chosenPassengerHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", this.listRendHead[i].color.b);
        }

        PlayerPrefs.SetInt("ChosenPassengerHead", _chosenPassengerHeadInd);
    }

    /// <summary>
    /// Saves the first renderer's colour of each group under the keys the body loaders read, then
    /// stores the chosen body index.
    /// </summary>
    public virtual void UpdatePlayerPrefsBody(int _chosenPassengerBodyInd)
    {
        for (int i = 0; i < this.nroGroupsOfBodyRends; i++)
        {
            PlayerPrefs.SetFloat("PassengerBodyInd" + _chosenPassengerBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", this.listGroupsOfBodyRends[i][0].color.r);
            PlayerPrefs.SetFloat("PassengerBodyInd" + _chosenPassengerBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", this.listGroupsOfBodyRends[i][0].color.g);
            PlayerPrefs.SetFloat("PassengerBodyInd" + _chosenPassengerBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", this.listGroupsOfBodyRends[i][0].color.b);
        }

        PlayerPrefs.SetInt("ChosenPassengerBody", _chosenPassengerBodyInd);
    }

    // IN-GAME BIG DISPLAY
    public virtual void ScaleToBig(int _mainPartInd, int _currentHeadPartInd, int _currentBodyPartInd)
    {
        // A part still enlarged by the last call is put back first, so that it does not stay big
        // and its raised orders are not saved as its own: one step of the whole size takes it to
        // scale 1, and the next restores its orders.
        if (this.scaledToBig)
        {
            // With speed equal to scale (1.5), the first call takes the scale to Clamp(0, 1, 1.5)
            // = 1; the second call then sees a scale of 1 and restores the orders, clearing
            // scaledToBig.
            this.speed = this.scale;
            ScaleToNormal(this.currentMainPartInd, this.currentHeadPartInd, this.currentBodyPartInd);
            ScaleToNormal(this.currentMainPartInd, this.currentHeadPartInd, this.currentBodyPartInd);
        }
        // Reset after the catch-up, since the two calls above rely on the old scale and a speed of
        // one full step.
        this.scale = 1.5f;
        this.speed = 0.1f;

        if (_mainPartInd == this._HEAD)
        {
            this.currentMainPartInd = this._HEAD;
            this.currentHeadPartInd = _currentHeadPartInd;
            this.scaledToBig = true;
            // The head uses a fixed order of 100, while the body adds 100; the head's original
            // order comes back from the table, not from a saved value.
            listRendHead[_currentHeadPartInd].sortingOrder = 100;
            Vector3 headScale = listRendHead[_currentHeadPartInd].transform.localScale;
            headScale.x = scale;
            headScale.y = scale;
            listRendHead[_currentHeadPartInd].transform.localScale = headScale;
        }
        else if (_mainPartInd == this._BODY)
        {
            this.currentMainPartInd = this._BODY;
            this.currentBodyPartInd = _currentBodyPartInd;
            this.scaledToBig = true;

            // Saved before raising, in group order, so ScaleToNormal can restore them by position.
            this.listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
            foreach (SpriteRenderer r in listGroupsOfBodyRends[_currentBodyPartInd])
                this.listCurrentBikerRendBodyGroupSortingOrders.Add(r.sortingOrder);

            foreach (SpriteRenderer r in listGroupsOfBodyRends[_currentBodyPartInd])
            {
                // For example, a body renderer at 39 becomes 139 and is drawn above everything in
                // the 15 to 48 range of the body table.
                r.sortingOrder = r.sortingOrder + 100;
                Vector3 bodyScale = r.transform.localScale;
                bodyScale.x = scale;
                bodyScale.y = scale;
                r.transform.localScale = bodyScale;
            }
        }
    }

    /// <summary>
    /// Takes one step per call. Update calls it each frame, so at speed 0.1 a part shrinks from 1.5
    /// toward 1.0 over about five frames, and one more call restores its sorting orders.
    /// </summary>
    public virtual void ScaleToNormal(int _mainPartInd, int _currentHeadPartInd, int _currentBodyPartInd)
    {
        if (_mainPartInd == this._HEAD)
        {
            if (listRendHead[_currentHeadPartInd].transform.localScale.x > 1.0f)
            {
                Vector3 headScale = listRendHead[_currentHeadPartInd].transform.localScale;
                // The clamp stops the shrink at exactly 1 even when float steps would fall below
                // it.
                headScale.x = Mathf.Clamp(headScale.x - this.speed, 1.0f, this.scale);
                headScale.y = Mathf.Clamp(headScale.y - this.speed, 1.0f, this.scale);
                listRendHead[_currentHeadPartInd].transform.localScale = headScale;
            }
            else
            {
                // Restores every head renderer from the table, not just the enlarged one;
                // scaledToBig is cleared only if the order differed from the table.
                if (listRendHead[_currentHeadPartInd].sortingOrder != listSortingOrdersForRendHead[_currentHeadPartInd])
                {
                    int i = 0;
                    foreach (SpriteRenderer rend in listRendHead)
                    {
                        rend.sortingOrder = listSortingOrdersForRendHead[i];
                        i++;
                    }
                    this.scaledToBig = false;
                }
            }
        }
        else if (_mainPartInd == this._BODY)
        {
            // Only the first member's scale is checked, since ScaleToBig and the loop below scale
            // every member together.
            if (listGroupsOfBodyRends[_currentBodyPartInd][0].transform.localScale.x > 1.0f)
            {
                foreach (SpriteRenderer r in listGroupsOfBodyRends[_currentBodyPartInd])
                {
                    Vector3 bodyScale = r.transform.localScale;
                    bodyScale.x = Mathf.Clamp(bodyScale.x - this.speed, 1.0f, this.scale);
                    bodyScale.y = Mathf.Clamp(bodyScale.y - this.speed, 1.0f, this.scale);
                    r.transform.localScale = bodyScale;
                }
            }
            else
            {
                int i = 0;

                foreach (SpriteRenderer r in listGroupsOfBodyRends[_currentBodyPartInd])
                {
                    // Needs listCurrentBikerRendBodyGroupSortingOrders to come from this same
                    // group, with one entry per member.
                    r.sortingOrder = this.listCurrentBikerRendBodyGroupSortingOrders[i];
                    i++;
                }
                this.scaledToBig = false;
            }
        }
    }

    /// <summary>
    /// Shrinks once per frame while a part is enlarged; the step does not depend on frame time.
    /// </summary>
    public virtual void Update()
    {
        if (this.scaledToBig)
        {
            ScaleToNormal(this.currentMainPartInd, this.currentHeadPartInd, this.currentBodyPartInd);
        }
    }
}
