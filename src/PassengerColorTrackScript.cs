/*
 * Sets sprites, colours and draw order for a rider's head and body on one or more passenger
 * positions, and copies the result onto a ragdoll. InitPassengerColors runs the head pass and then
 * the body pass. Each pass finds a PassengerPos object per position and takes 7 SpriteRenderers
 * per head and per body part from its children. It then loads sprites from Resources paths built
 * from the head and body indices, and applies RGB values read from PlayerPrefs, falling back to
 * per-index defaults. The resulting lists live in fields that the ragdoll copy and the show/hide
 * methods read later. Body index 4 also gets a hinged physics piece with a shadow.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class PassengerColorTrackScript : FirstScript
{
    public GameObject passenger;
    public GameObject passengerRagdoll;
    public int maxVariationsHead;
    /// <summary>
    /// Number of SpriteRenderer children under each head transform. Awake sets it to 7, and it is
    /// matched by the 7-entry head sorting tables, so the loops over it and the tables must change
    /// together.
    /// </summary>
    public int maxRendHead;
    /// <summary>
    /// How many leading head renderers receive a colour. UpdateListDftColorValuesHead sets it per
    /// head index (3 to 5), and it must not exceed the number of default colour triples that method
    /// adds.
    /// </summary>
    public int nroEnabledRendHead;
    /// <summary>
    /// One list of head renderers per passenger position, with position 0 first. InitAllHeadColors
    /// rebuilds it, and the ragdoll copy and the show/hide methods read it.
    /// </summary>
    public List<List<SpriteRenderer>> listOfListRendHead;
    /// <summary>
    /// Head renderers of the position built most recently. InitHeadColors replaces it with a new
    /// list on each call, so lists already stored in listOfListRendHead are not altered by later
    /// positions.
    /// </summary>
    public List<SpriteRenderer> listRendHead;
    /// <summary>
    /// Default RGB triples, one per colourable head slot. They are used when PlayerPrefs has no
    /// saved component for that slot.
    /// </summary>
    public List<float[]> listDftColorValueArraysHead;
    /// <summary>
    /// RGB triples actually applied to the head, in slot order. They are rebuilt for every position
    /// that InitHeadColors handles.
    /// </summary>
    public List<float[]> listCurrentColorValueArraysHead;
    /// <summary>
    /// Draw order for each of the 7 head renderers, chosen per head index. It is applied pairwise
    /// by index to listRendHead.
    /// </summary>
    public List<int> listSortingOrdersForRendHead;
    public int maxVariationsBody;
    /// <summary>
    /// Renderers per body part. InitRagdollColors indexes its 63-entry table as i * maxRendBody +
    /// j, while ListAllBodyRends always takes 7 children, so this value has to stay 7 for both to
    /// line up.
    /// </summary>
    public int maxRendBody;
    /// <summary>
    /// Number of colour groups for the chosen body (3 to 8), set in InitGroupsOfBodyRends. It
    /// equals the number of default colour triples that UpdateListDftColorValuesBody adds for the
    /// same body index.
    /// </summary>
    public int nroGroupsOfBodyRends;
    /// <summary>
    /// Per passenger position, the 9 part lists returned by InitBodyColors, each holding 7
    /// renderers. Index 0 is position 0.
    /// </summary>
    public List<List<List<SpriteRenderer>>> listOfListOfListRendBodyAllBikerPos;
    /// <summary>
    /// The 9 part lists of the position built most recently, in the order body, arm1, arm2,
    /// forearm1, forearm2, leg1, leg2, shoe1, shoe2. That order drives every index-based table in
    /// the class, and InitRagdollColors reads this field directly.
    /// </summary>
    public List<List<SpriteRenderer>> listOfListRendBody;
    public List<SpriteRenderer> listRendBody;
    public List<SpriteRenderer> listRendArm1;
    public List<SpriteRenderer> listRendArm2;
    public List<SpriteRenderer> listRendForeArm1;
    public List<SpriteRenderer> listRendForeArm2;
    public List<SpriteRenderer> listRendLeg1;
    public List<SpriteRenderer> listRendLeg2;
    public List<SpriteRenderer> listRendShoe1;
    public List<SpriteRenderer> listRendShoe2;
    /// <summary>
    /// Colour groups. Each inner list holds renderers, taken from slots 0 to 2 of the part lists,
    /// that share one RGB value and one Resources folder of sprites.
    /// </summary>
    public List<List<SpriteRenderer>> listGroupsOfBodyRends;
    /// <summary>
    /// For each colour group, how many consecutive renderers share one sprite (1 or 2). Each list's
    /// sum equals its group's renderer count; for example, 1 + 2 + 2 = 5 for body 0, group 0.
    /// </summary>
    public List<List<int>> listCurrentBodyRendCounters;
    /// <summary>
    /// Default RGB per body colour group for the chosen body index, in group order.
    /// </summary>
    public List<float[]> listDftColorValueArraysBodyGroups;
    /// <summary>
    /// RGB per body colour group actually applied, read from PlayerPrefs with the defaults as
    /// fallback.
    /// </summary>
    public List<float[]> listCurrentColorValueArraysBodyGroups;
    public List<int> listSortingOrdersForRendBody;
    public int layerPassenger;
    /// <summary>
    /// Mass given to the extra hinged piece added for body index 4, on both the live passenger and
    /// the ragdoll. Awake sets it to 3.5.
    /// </summary>
    public float girlExtraMass;
    /// <summary>
    /// Female when body index 4 is chosen, otherwise Male. It is set at the end of
    /// InitAllHeadColors.
    /// </summary>
    public CharacterType passengerCharacterType;
    /// <summary>
    /// Fixes the head and body renderer counts at 7 and the extra mass at 3.5 after the base Awake
    /// runs. The init methods read these values, so they must be called after Awake.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        maxRendHead = 7;
        maxRendBody = 7;
        maxVariationsHead = 5;
        maxVariationsBody = 5;
        girlExtraMass = 3.5f;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Runs the head pass, then the body pass, for the same vehicle, head, body and position count.
    /// InitRagdollColors, EnablePassengerPosRend and DisablePassengerPosRend read the lists these
    /// passes fill, so they must be called after this.
    /// </summary>
    public virtual void InitPassengerColors(
        VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxPassengerPos
    )
    {
        InitAllHeadColors(_vehicleType, _chosenHeadInd, _chosenBodyInd, _maxPassengerPos);
        InitAllBodyColors(_vehicleType, _chosenHeadInd, _chosenBodyInd, _maxPassengerPos);
    }

    /// <summary>
    /// Copies sprites, colours and a fixed draw order from the live passenger onto a ragdoll. The
    /// ragdoll's child 0 holds 7 head renderers and its children 1 to 9 each hold 7 body-part
    /// renderers, the same layout as a PassengerPos. The head comes from position 0. The body comes
    /// from listOfListRendBody, which holds the last position that InitBodyColors built.
    /// </summary>
    public virtual void InitRagdollColors(GameObject ragdoll, int _chosenPassengerBodyInd)
    {
        // Ragdoll head draw order: slots 0 to 4 at 41, slot 5 below them at 30, and slot 6 above
        // them at 42.
        List<int> listSortingOrders =
            new List<int>(new int[] { 41, 41, 41, 41, 41, 30, 42 });
        SpriteRenderer rendX = null;
        int i;

        for (i = 0; i < maxRendHead; ++i)
        {
            rendX =
                (SpriteRenderer)
                ragdoll.transform
                    .GetChild(0)
                    .transform
                    .GetChild(i)
                    .GetComponent(typeof(SpriteRenderer));
            // Sprite and colour are taken from the live renderers rather than reloaded, so the
            // ragdoll shows whatever the live head currently shows.
            rendX.sprite = listOfListRendHead[0][i].sprite;
            rendX.color = listOfListRendHead[0][i].color;
            rendX.sortingOrder = listSortingOrders[i];
        }

        // Both body tables hold 63 entries, 7 per part in part order. They differ only at entry 13
        // (arm1, slot 6), which is 41 for body 3 and 48 otherwise. Compared with
        // SetAllSortingOrdersForBodyRends, the body block and the leg1 block trade values (37/38
        // here for the body, 39/40 for leg1), and slot 5 uses 30 where the live table uses 35.
        List<int> listSortingOrdersRendBody = null;

        if (_chosenPassengerBodyInd == 3)
            listSortingOrdersRendBody =
                new List<int>(
                    new int[]
                    {
                        37,
                        37,
                        37,
                        37,
                        37,
                        30,
                        38,
                        47,
                        47,
                        47,
                        47,
                        47,
                        30,
                        41,
                        19,
                        19,
                        19,
                        19,
                        19,
                        15,
                        20,
                        45,
                        45,
                        45,
                        45,
                        45,
                        30,
                        46,
                        17,
                        17,
                        17,
                        17,
                        17,
                        15,
                        18,
                        39,
                        39,
                        39,
                        39,
                        39,
                        30,
                        40,
                        21,
                        21,
                        21,
                        21,
                        21,
                        15,
                        22,
                        43,
                        43,
                        43,
                        43,
                        43,
                        30,
                        44,
                        23,
                        23,
                        23,
                        23,
                        23,
                        15,
                        24
                    });
        else
            listSortingOrdersRendBody =
                new List<int>(
                    new int[]
                    {
                        37,
                        37,
                        37,
                        37,
                        37,
                        30,
                        38,
                        47,
                        47,
                        47,
                        47,
                        47,
                        30,
                        48,
                        19,
                        19,
                        19,
                        19,
                        19,
                        15,
                        20,
                        45,
                        45,
                        45,
                        45,
                        45,
                        30,
                        46,
                        17,
                        17,
                        17,
                        17,
                        17,
                        15,
                        18,
                        39,
                        39,
                        39,
                        39,
                        39,
                        30,
                        40,
                        21,
                        21,
                        21,
                        21,
                        21,
                        15,
                        22,
                        43,
                        43,
                        43,
                        43,
                        43,
                        30,
                        44,
                        23,
                        23,
                        23,
                        23,
                        23,
                        15,
                        24
                    });

        // Part i lives under ragdoll child 1 + i. For example, i = 2 (arm2) and j = 6 read child
        // 3, then its child 6, and take table entry 2 * 7 + 6 = 20, whose value is 20.
        for (i = 0; i < listOfListRendBody.Count; ++i)
        {
            for (int j = 0; j < maxRendBody; ++j)
            {
                rendX =
                    (SpriteRenderer)
                    ragdoll.transform
                        .GetChild(1 + i)
                        .transform
                        .GetChild(j)
                        .GetComponent(typeof(SpriteRenderer));
                rendX.sprite = listOfListRendBody[i][j].sprite;
                rendX.color = listOfListRendBody[i][j].color;
                rendX.sortingOrder = listSortingOrdersRendBody[i * maxRendBody + j];
            }
        }

        // For body 4, child 1 of the ragdoll's first body part gets its own Rigidbody hinged to
        // the Rigidbody on its parent. This is body slot 1, the same slot that
        // ExtraSettingsForGirl handles on the live passenger.
        if (_chosenPassengerBodyInd == 4)
        {
            Transform extremityFemalePieceTransform = ragdoll.transform
                .GetChild(1).transform
                .GetChild(1);

            Rigidbody rb = (Rigidbody)
                extremityFemalePieceTransform.gameObject.AddComponent(
                    typeof(Rigidbody)
                );

            Rigidbody connectedBody = (Rigidbody)
                extremityFemalePieceTransform.gameObject.transform.parent.gameObject.GetComponent(
                    typeof(Rigidbody)
                );

            HingeJoint hingeJoint =
                (HingeJoint)rb.gameObject.AddComponent(typeof(HingeJoint));

            // Zero drag leaves the swing undamped apart from the joint. The constraints allow
            // movement only in the XY plane and rotation only about Z.
            rb.mass = girlExtraMass;
            rb.drag = 0;
            rb.angularDrag = 0;

            rb.constraints = RigidbodyConstraints.FreezeRotationX
                | RigidbodyConstraints.FreezeRotationY
                | RigidbodyConstraints.FreezePositionZ;

            hingeJoint.connectedBody = connectedBody;
            // anchor is given in the piece's local space and connectedAnchor in the parent body's
            // local space; both use the same offset.
            hingeJoint.anchor = new Vector3(0.18f, 0.32f, 0);
            hingeJoint.connectedAnchor = new Vector3(0.18f, 0.32f, 0);

            GameObject shadow = null;
            // A new child object carries the shadow sprite from Bodies/Body4/Extras/ShadowGirl at
            // zero local offset and rotation, so it moves with the piece. Its SpriteRenderer keeps
            // the default sorting order.
            shadow = new GameObject("ShadowPassengerRagdollGirl");
            shadow.transform.SetParent(extremityFemalePieceTransform.transform);
            shadow.transform.localPosition = new Vector3(0, 0, 0);
            shadow.transform.localRotation = Quaternion.identity;

            SpriteRenderer shadowSR =
                (SpriteRenderer)shadow.AddComponent(typeof(SpriteRenderer));

            shadowSR.sprite = Resources.Load<Sprite>(
                "Bodies/Body" + _chosenPassengerBodyInd
                + "/Extras/"
                + "ShadowGirl"
            );

            SpriteRenderer pieceSR = (SpriteRenderer)extremityFemalePieceTransform.GetComponent(
                typeof(SpriteRenderer)
            );
            // Draws the piece one step below the first body entry: 37 - 1 = 36, below the 37 of
            // the body part's other front slots.
            pieceSR.sortingOrder = listSortingOrdersRendBody[0] - 1;
        }
    }

    /// <summary>
    /// Rebuilds listOfListRendHead for the vehicle: a bicycle uses position 0 only, and a motorbike
    /// uses positions 0 to _maxPassengerPos - 1. With howManyHeads 1, every built head is hidden.
    /// With 2, a bicycle's head is shown, while a motorbike leaves position 0 as it is and hides
    /// the rest. Any other vehicle type leaves the list untouched, and any other howManyHeads value
    /// changes no visibility.
    /// </summary>
    public virtual void InitAllHeadColors(
        VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxPassengerPos
    )
    {
        if (_vehicleType == VehicleType.Bicycle)
        {
            listOfListRendHead = new List<List<SpriteRenderer>>();
            // A bicycle always builds from the object named PassengerPos0.
            listOfListRendHead.Add(InitHeadColors(_chosenHeadInd, _chosenBodyInd, 0));

            if (howManyHeads == 1)
            {
                foreach (SpriteRenderer elem in listOfListRendHead[0])
                {
                    elem.gameObject.SetActive(false);
                }
            }
            else if (howManyHeads == 2)
            {
                foreach (SpriteRenderer elem in listOfListRendHead[0])
                {
                    elem.gameObject.SetActive(true);
                }
            }
        }
        else if (_vehicleType == VehicleType.Motorbike)
        {

            listOfListRendHead = new List<List<SpriteRenderer>>();

            for (int i = 0; i < _maxPassengerPos; ++i)
                listOfListRendHead.Add(InitHeadColors(_chosenHeadInd, _chosenBodyInd, i));

            if (howManyHeads == 1)
            {
                for (int i = 0; i < _maxPassengerPos; ++i)
                    foreach (SpriteRenderer elem in listOfListRendHead[i])
                    {
                        elem.gameObject.SetActive(false);
                    }
            }
            else if (howManyHeads == 2)
            {
                // The loop starts at 1, so position 0 keeps whatever active state it already had.
                for (int i = 1; i < _maxPassengerPos; ++i)
                    foreach (SpriteRenderer elem in listOfListRendHead[i])
                    {
                        elem.gameObject.SetActive(false);
                    }
            }
        }

        // The character type follows the body index only. Body 4 is also the index that gets the
        // extra physics piece in ExtraSettingsForGirl and InitRagdollColors.
        if (_chosenBodyInd == 4)
            passengerCharacterType = CharacterType.Female;
        else
            passengerCharacterType = CharacterType.Male;
    }

    /// <summary>
    /// Sets up one position's head. It loads the defaults for the head index, then 7 sprites, then
    /// the saved or default colours and the draw order, and returns the new listRendHead. It
    /// expects a head index of 0 to 4, since other values add no defaults or sorting orders.
    /// </summary>
    public virtual List<SpriteRenderer> InitHeadColors(
        int _chosenHeadInd, int _chosenBodyInd, int _posInd
    )
    {
        listRendHead = new List<SpriteRenderer>();
        UpdateListDftColorValuesHead(_chosenHeadInd);
        listCurrentColorValueArraysHead = new List<float[]>();

        string rendHeadString = null;

        // Head 3 worn with body 4 loads from a Girl subfolder. Head 3 gives the prefix
        // Heads/Head3/Girl/Head3- in that case and Heads/Head3/Head3- otherwise.
        if (_chosenHeadInd == 3 && _chosenBodyInd == 4)
            rendHeadString = "Heads/Head" + _chosenHeadInd + "/Girl" + "/Head"
                + _chosenHeadInd + "-";
        else
            rendHeadString =
                "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";

        // The position object must be active and named PassengerPos plus the index.
        // GameObject.Find returns null otherwise, and reading .transform on null throws.
        Transform targetPassengerPos = GameObject
            .Find("PassengerPos" + _posInd)
            .transform;

        // Child 0 of the position holds the head renderers and carries a ConfigurableJoint. That
        // joint's angular Z limit gets a spring of 100 and a damper of 2.
        ConfigurableJoint headJoint = (ConfigurableJoint)
        targetPassengerPos.transform
            .GetChild(0)
            .GetComponent(typeof(ConfigurableJoint));

        int jointSpring = 100;
        // SoftJointLimit is a struct, so the limit is copied, changed and written back. The damper
        // step reads the limit again after the spring write, so both values survive.
        SoftJointLimit jointLimit = headJoint.angularZLimit;
        jointLimit.spring = jointSpring;

        headJoint.angularZLimit = jointLimit;
        int jointDamper = 2;
        jointLimit = headJoint.angularZLimit;
        jointLimit.damper = jointDamper;
        headJoint.angularZLimit = jointLimit;

        SpriteRenderer rendX = null;

        // Slot i loads prefix + i, for example Heads/Head1/Head1-0 through Head1-6. A missing
        // asset leaves that slot with no sprite.
        for (int i = 0; i < maxRendHead; ++i)
        {
            rendX =
                (SpriteRenderer)
                targetPassengerPos.transform
                    .GetChild(0)
                    .transform
                    .GetChild(i)
                    .GetComponent(typeof(SpriteRenderer));

            rendX.sprite = Resources.Load<Sprite>(rendHeadString + i);
            listRendHead.Add(rendX);
        }

        // Only the first nroEnabledRendHead slots get a colour entry. Keys look like
        // PassengerHeadInd1HeadPartInd0ColorComp:r, and GetFloat returns the default triple's
        // component when nothing was saved. Slots from nroEnabledRendHead up to 6 keep whatever
        // colour they already had.
        for (int i = 0; i < nroEnabledRendHead; ++i)
            listCurrentColorValueArraysHead.Add(
                new float[] {
                    PlayerPrefs.GetFloat(
                        "PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" +
                        i + "ColorComp:r",
                        listDftColorValueArraysHead[i][0]
                    ),
                    PlayerPrefs.GetFloat(
                        "PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" +
                        i + "ColorComp:g",
                        listDftColorValueArraysHead[i][1]
                    ),
                    PlayerPrefs.GetFloat(
                        "PassengerHeadInd" + _chosenHeadInd + "HeadPartInd" +
                        i + "ColorComp:b",
                        listDftColorValueArraysHead[i][2]
                    )
                }
            );

        // Colour is applied first, then draw order. UpdateListSortingOrdersForRendsHead indexes
        // listRendHead by the 7 sorting entries, so all 7 renderers must already be in the list.
        ApplyColorValues(nroEnabledRendHead, listRendHead, listCurrentColorValueArraysHead);
        UpdateListSortingOrdersForRendsHead();
        return listRendHead;
    }

    /// <summary>
    /// Sets opaque colours on the first amountOfEnabledColorSRsX renderers from matching RGB
    /// triples, so both lists need at least that many entries. For example, the triple {0.14,
    /// 0.478, 0.717} becomes Color(0.14, 0.478, 0.717, 1).
    /// </summary>
    public virtual void ApplyColorValues(
        int amountOfEnabledColorSRsX, List<SpriteRenderer> listColorSRsX,
        List<float[]> listCurrentColorValueArraysX
    )
    {
        for (int i = 0; i < amountOfEnabledColorSRsX; ++i)
        {
            listColorSRsX[i].color = new Color(
                listCurrentColorValueArraysX[i][0],
                listCurrentColorValueArraysX[i][1],
                listCurrentColorValueArraysX[i][2],
                1f
            );
        }
    }

    /// <summary>
    /// Assigns draw orders pairwise by index. The loop runs over the sorting list's length, so
    /// listRendHead must be at least as long.
    /// </summary>
    public virtual void UpdateListSortingOrdersForRendsHead()
    {
        for (int i = 0; i < listSortingOrdersForRendHead.Count; ++i)
            listRendHead[i].sortingOrder = listSortingOrdersForRendHead[i];
    }

    /// <summary>
    /// Fills the head defaults for one head index: the number of colourable slots (4, 5, 5, 3, 5
    /// for heads 0 to 4), one RGB triple per such slot, and 7 draw orders. In every table, slot 5
    /// sits lowest at 20 and slot 6 sits highest. Heads 2 and 4 lift slot 3 to 32 and slot 6 to 33.
    /// Any other index leaves both lists empty and nroEnabledRendHead unchanged.
    /// </summary>
    public virtual void UpdateListDftColorValuesHead(int _chosenHeadInd)
    {
        listDftColorValueArraysHead = new List<float[]>();
        listSortingOrdersForRendHead = new List<int>();



                // Head 0 colours only 4 slots, so slot 4 keeps the colour it already had.
                if (_chosenHeadInd ==
                    0)
                {
                    nroEnabledRendHead = 4;
                    listDftColorValueArraysHead.Add(
                        new float[] { 0.14f, 0.478f, 0.717f }
                    );

                    listDftColorValueArraysHead.Add(
                        new float[] { 0.975f, 0.975f, 0.975f }
                    );

                    listDftColorValueArraysHead.Add(
                        new float[] { 0.14f, 0.478f, 0.717f }
                    );

                    listDftColorValueArraysHead.Add(
                        new float[] { 0.517f, 0.564f, 0.419f }
                    );

                    listSortingOrdersForRendHead =
                        new List<int>(
                            new int[] { 31, 31, 31, 31, 31, 20, 32 }
                        );
                }
                else
                    if (_chosenHeadInd ==
                        1)
                    {
                        nroEnabledRendHead = 5;
                        listDftColorValueArraysHead.Add(
                            new float[] { 0.773f, 0.945f, 0.875f }
                        );

                        listDftColorValueArraysHead.Add(
                            new float[] { 0.68f, 0.7f, 0.2f }
                        );

                        listDftColorValueArraysHead.Add(
                            new float[] { 0.9f, 0.95f, 0.95f }
                        );

                        listDftColorValueArraysHead.Add(
                            new float[] { 0.9f, 0.7f, 0.3f }
                        );

                        listDftColorValueArraysHead.Add(
                            new float[] { 0.815f, 0.585f, 0.585f }
                        );

                        listSortingOrdersForRendHead =
                            new List<int>(
                                new int[] { 31, 31, 31, 31, 31, 20, 32 }
                            );
                    }
                    else
                        if (_chosenHeadInd ==
                            2)
                        {
                            nroEnabledRendHead = 5;
                            listDftColorValueArraysHead.Add(
                                new float[] { 1f, 1f, 1f }
                            );

                            listDftColorValueArraysHead.Add(
                                new float[] { 0.93f, 0.46f, 0.46f }
                            );

                            listDftColorValueArraysHead.Add(
                                new float[] { 0.195f, 0.56f, 0.775f }
                            );

                            listDftColorValueArraysHead.Add(
                                new float[] { 0.815f, 0.585f, 0.585f }
                            );

                            listDftColorValueArraysHead.Add(
                                new float[] { 0.815f, 0.585f, 0.585f }
                            );

                            listSortingOrdersForRendHead =
                                new List<int>(
                                    new int[]
                                    {
                                        31,
                                        31,
                                        31,
                                        32,
                                        31,
                                        20,
                                        33
                                    }
                                );
                        }
                        else
                            if (_chosenHeadInd ==
                                3)
                            {
                                // Head 3 colours 3 slots; slots 3 and 4 keep their existing
                                // colours.
                                nroEnabledRendHead = 3;
                                listDftColorValueArraysHead.Add(
                                    new float[] { 0.225f, 0.2f, 0.2f }
                                );

                                listDftColorValueArraysHead.Add(
                                    new float[] { 0.915f, 0.915f, 0.915f }
                                );

                                listDftColorValueArraysHead.Add(
                                    new float[] { 0.815f, 0.585f, 0.585f }
                                );

                                listSortingOrdersForRendHead =
                                    new List<int>(
                                        new int[]
                                        {
                                            31,
                                            31,
                                            31,
                                            31,
                                            31,
                                            20,
                                            32
                                        }
                                    );
                            }
                            else
                                if (_chosenHeadInd ==
                                    4)
                                {
                                    nroEnabledRendHead = 5;
                                    listDftColorValueArraysHead.Add(
                                        new float[] { 1f, 1f, 1f }
                                    );

                                    listDftColorValueArraysHead.Add(
                                        new float[]
                                        {
                                            0.735f,
                                            0.125f,
                                            0f
                                        }
                                    );

                                    listDftColorValueArraysHead.Add(
                                        new float[]
                                        {
                                            0.15f,
                                            0.15f,
                                            0.15f
                                        }
                                    );

                                    listDftColorValueArraysHead.Add(
                                        new float[] { 0.6f, 0.6f, 0.6f }
                                    );

                                    listDftColorValueArraysHead.Add(
                                        new float[]
                                        {
                                            0.815f,
                                            0.585f,
                                            0.585f
                                        }
                                    );

                                    listSortingOrdersForRendHead =
                                        new List<int>(
                                            new int[]
                                            {
                                                31,
                                                31,
                                                31,
                                                32,
                                                31,
                                                20,
                                                33
                                            }
                                        );
                                }
    }

    /// <summary>
    /// Rebuilds the per-position body lists, then applies the same visibility rules as
    /// InitAllHeadColors. With howManyHeads 1, every built body renderer is hidden. With 2, a
    /// bicycle's body is shown, while a motorbike hides all positions after 0. Unlike the head
    /// pass, the outer list is reset even for other vehicle types, which leaves it empty.
    /// </summary>
    public virtual void InitAllBodyColors(
        VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxPassengerPos
    )
    {
        listOfListOfListRendBodyAllBikerPos =
            new List<List<List<SpriteRenderer>>>();

        if (_vehicleType == VehicleType.Bicycle)
        {
            listOfListOfListRendBodyAllBikerPos.Add(
                InitBodyColors(_chosenHeadInd, _chosenBodyInd, 0)
            );

            if (howManyHeads == 1)
            {
                foreach (List<SpriteRenderer> elemOfListOfListX in listOfListOfListRendBodyAllBikerPos[0])
                {
                    foreach (SpriteRenderer elem in elemOfListOfListX)
                    {
                        elem.gameObject.SetActive(false);
                    }
                }
            }
            else if (howManyHeads == 2)
            {
                foreach (List<SpriteRenderer> elemOfListOfListX in listOfListOfListRendBodyAllBikerPos[0])
                {
                    foreach (SpriteRenderer elem in elemOfListOfListX)
                    {
                        elem.gameObject.SetActive(true);
                    }
                }
            }
        }
        else if (_vehicleType == VehicleType.Motorbike)
        {


                    // Each call builds fresh part lists, so every position's entry holds its own
                    // renderers. listOfListRendBody is left holding the last position built.
                    for (int i = 0; i < _maxPassengerPos; ++i)
                        listOfListOfListRendBodyAllBikerPos
                            .Add(
                                InitBodyColors(
                                    _chosenHeadInd,
                                    _chosenBodyInd,
                                    i
                                )
                            );

                    if (howManyHeads == 1)
                    {
                        for (int i = 0; i < _maxPassengerPos; ++i)
                            foreach (List<SpriteRenderer> elemOfListOfListX in listOfListOfListRendBodyAllBikerPos[i])
                                foreach (SpriteRenderer elem in elemOfListOfListX)
                                {
                                    elem.gameObject.SetActive(false);
                                }
                    }
                    else
                        if (howManyHeads ==
                            2)
                        {
                            // Starts at 1, leaving position 0 in whatever active state it had, as
                            // the head pass does.
                            for (int i = 1; i < _maxPassengerPos; ++i)
                                foreach (List<SpriteRenderer> elemOfListOfListX in listOfListOfListRendBodyAllBikerPos[i])
                                    foreach (SpriteRenderer elem in elemOfListOfListX)
                                    {
                                        elem.gameObject.SetActive(false)
                                        ;
                                    }
                        }
        }
    }

    /// <summary>
    /// Builds one position's body: 9 part lists of 7 renderers, shadow and static sprites in slots
    /// 5 and 6, colour groups with their own sprites, saved or default colours, draw order, and the
    /// body-4 extras. The order of steps matters. Defaults and renderer lists come first, groups
    /// come before their sprites and colours, and draw order comes before ExtraSettingsForGirl,
    /// which lowers one renderer's order. The body index must be 0 to 4.
    /// </summary>
    public virtual List<List<SpriteRenderer>> InitBodyColors(
        int _chosenHeadInd, int _chosenBodyInd, int posInd
    )
    {
        // New lists are created on each call, so the lists returned for earlier positions stay
        // unchanged.
        listOfListRendBody = new List<List<SpriteRenderer>>();
        listRendBody = new List<SpriteRenderer>();
        listRendArm1 = new List<SpriteRenderer>();
        listRendArm2 = new List<SpriteRenderer>();
        listRendForeArm1 = new List<SpriteRenderer>();
        listRendForeArm2 = new List<SpriteRenderer>();
        listRendLeg1 = new List<SpriteRenderer>();
        listRendLeg2 = new List<SpriteRenderer>();
        listRendShoe1 = new List<SpriteRenderer>();
        listRendShoe2 = new List<SpriteRenderer>();

        // This order matches PassengerPos children 1 to 9 and every index-based table in the
        // class.
        listOfListRendBody.Add(listRendBody);
        listOfListRendBody.Add(listRendArm1);
        listOfListRendBody.Add(listRendArm2);
        listOfListRendBody.Add(listRendForeArm1);
        listOfListRendBody.Add(listRendForeArm2);
        listOfListRendBody.Add(listRendLeg1);
        listOfListRendBody.Add(listRendLeg2);
        listOfListRendBody.Add(listRendShoe1);
        listOfListRendBody.Add(listRendShoe2);

        listCurrentColorValueArraysBodyGroups = new List<float[]>();
        UpdateListDftColorValuesBody(_chosenBodyInd);
        ListAllBodyRends(posInd);

        string shadowSpritePrefix =
            "Bodies/Body" + _chosenBodyInd + "/"
            + "Shadow-";

        // Paired parts share one sprite, and the counts 1, 2, 2, 2, 2 sum to the 9 parts. Tracing
        // it: the body loads Shadow-0, arm1 and arm2 both load Shadow-1, the forearms Shadow-2,
        // the legs Shadow-3 and the shoes Shadow-4. listCounter advances only after the second
        // part of a pair, reaching 5 after the last shoe.
        List<int> skinnedRendsCountArray =
            new List<int>(new int[] { 1, 2, 2, 2, 2 });

        int listCounter = 0;
        int skinnedRendsCounter = 0;

        foreach (List<SpriteRenderer> elem in listOfListRendBody)
        {
            SpriteRenderer rendX = elem[5];

            if (skinnedRendsCountArray[listCounter] == 1)
            {
                rendX.sprite = Resources.Load<Sprite>(
                    shadowSpritePrefix + listCounter
                );
                listCounter++;
            }
            else if (skinnedRendsCountArray[listCounter] == 2)
            {
                if (skinnedRendsCounter == 0)
                {
                    rendX.sprite = Resources.Load<Sprite>(
                        shadowSpritePrefix + listCounter
                    );
                    skinnedRendsCounter++;
                }
                else if (skinnedRendsCounter == 1)
                {
                    rendX.sprite = Resources.Load<Sprite>(
                        shadowSpritePrefix + listCounter
                    );
                    listCounter++;
                    skinnedRendsCounter = 0;
                }
            }
        }


        string staticSpritePrefix =
            "Bodies/Body" + _chosenBodyInd + "/"
            + "Static-";

        // The counters must restart at zero, or the slot-6 walk would begin past the end of the
        // count list. It then loads Static-0 to Static-4 in the same pattern.
        listCounter = 0;
        skinnedRendsCounter = 0;

        foreach (List<SpriteRenderer> elem in listOfListRendBody)
        {
            SpriteRenderer rendX = elem[6];

            if (skinnedRendsCountArray[listCounter] == 1)
            {
                rendX.sprite = Resources.Load<Sprite>(
                    staticSpritePrefix + listCounter
                );
                listCounter++;
            }
            else if (skinnedRendsCountArray[listCounter] == 2)
            {
                if (skinnedRendsCounter == 0)
                {
                    rendX.sprite = Resources.Load<Sprite>(
                        staticSpritePrefix + listCounter
                    );
                    skinnedRendsCounter++;
                }
                else if (skinnedRendsCounter == 1)
                {
                    rendX.sprite = Resources.Load<Sprite>(
                        staticSpritePrefix + listCounter
                    );
                    listCounter++;
                    skinnedRendsCounter = 0;
                }
            }
        }

        // Groups must exist before their sprites are loaded. InitGroupsOfBodyRends also sets
        // nroGroupsOfBodyRends, which the colour loop below runs over.
        InitGroupsOfBodyRends(_chosenBodyInd);
        LoadColorableSpritesToGroupsOfBodyRends(_chosenBodyInd);

        // One RGB triple per colour group. Keys look like
        // PassengerBodyInd2BodyGroupInd0ColorComp:g and fall back to the group's default
        // component.
        for (int i = 0; i < nroGroupsOfBodyRends; ++i)
            listCurrentColorValueArraysBodyGroups.Add(
                new float[] {
                    PlayerPrefs.GetFloat(

                            "PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd"
                        +
                            i + "ColorComp:r",
                        listDftColorValueArraysBodyGroups[i][0]
                    ),
                    PlayerPrefs.GetFloat(

                            "PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd"
                        +
                            i + "ColorComp:g",
                        listDftColorValueArraysBodyGroups[i][1]
                    ),
                    PlayerPrefs.GetFloat(

                            "PassengerBodyInd" + _chosenBodyInd + "BodyGroupInd"
                        +
                            i + "ColorComp:b",
                        listDftColorValueArraysBodyGroups[i][2]
                    )
                }
            );

        ApplyColorValuesForGroupsOfBodyRends();
        SetAllSortingOrdersForBodyRends(chosenCarInd, _chosenBodyInd);
        // Runs after the draw order is written, because for body 4 it subtracts one from a value
        // set by SetAllSortingOrdersForBodyRends.
        ExtraSettingsForGirl(_chosenHeadInd, _chosenBodyInd);
        return listOfListRendBody;
    }

    /// <summary>
    /// Appends renderers from PassengerPos plus _posInd. Part i takes children 0 to 6 of the
    /// position's child 1 + i, which skips child 0, the head. The lists must start empty, as
    /// InitBodyColors leaves them. For example, part 5 (leg1) reads from child 6.
    /// </summary>
    public virtual void ListAllBodyRends(int _posInd)
    {
        Transform targetPassengerPos = GameObject
            .Find("PassengerPos" + _posInd)
            .transform;

        SpriteRenderer rendX = null;

        for (int i = 0; i < listOfListRendBody.Count; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                rendX =
                (SpriteRenderer)
                targetPassengerPos.transform
                    .GetChild(1 + i)
                    .transform
                    .GetChild(j)
                    .GetComponent(typeof(SpriteRenderer));

                listOfListRendBody[i].Add(rendX);
            }
        }
    }

    /// <summary>
    /// Writes a fixed 63-entry draw order over all 9 part lists in order. Within each part, slots 0
    /// to 4 share one value, slot 5 sits below them and slot 6 one above; arm2, for example, gets
    /// 19 five times, then 15, then 20. Body 3 differs only at entry 13, arm1's slot 6, which is 41
    /// instead of 48. That places it under arm1's slots 0 to 4 (47) rather than above them.
    /// </summary>
    public virtual void SetAllSortingOrdersForBodyRends(
        int _chosenCarInd, int _chosenBodyInd
    )
    {
        List<int> listSortingOrders = null;

        if (_chosenBodyInd == 3)
            listSortingOrders =
                new List<int>(
                    new int[]
                    {
                        39,
                        39,
                        39,
                        39,
                        39,
                        35,
                        40,
                        47,
                        47,
                        47,
                        47,
                        47,
                        35,
                        41,
                        19,
                        19,
                        19,
                        19,
                        19,
                        15,
                        20,
                        45,
                        45,
                        45,
                        45,
                        45,
                        35,
                        46,
                        17,
                        17,
                        17,
                        17,
                        17,
                        15,
                        18,
                        37,
                        37,
                        37,
                        37,
                        37,
                        35,
                        38,
                        21,
                        21,
                        21,
                        21,
                        21,
                        15,
                        22,
                        43,
                        43,
                        43,
                        43,
                        43,
                        35,
                        44,
                        23,
                        23,
                        23,
                        23,
                        23,
                        15,
                        24
                    }
                );
        else
            listSortingOrders =
                new List<int>(
                    new int[]
                    {
                        39,
                        39,
                        39,
                        39,
                        39,
                        35,
                        40,
                        47,
                        47,
                        47,
                        47,
                        47,
                        35,
                        48,
                        19,
                        19,
                        19,
                        19,
                        19,
                        15,
                        20,
                        45,
                        45,
                        45,
                        45,
                        45,
                        35,
                        46,
                        17,
                        17,
                        17,
                        17,
                        17,
                        15,
                        18,
                        37,
                        37,
                        37,
                        37,
                        37,
                        35,
                        38,
                        21,
                        21,
                        21,
                        21,
                        21,
                        15,
                        22,
                        43,
                        43,
                        43,
                        43,
                        43,
                        35,
                        44,
                        23,
                        23,
                        23,
                        23,
                        23,
                        15,
                        24
                    }
                );

        int orderInd = 0;

        // orderInd runs over all 9 * 7 = 63 renderers in part order, so the table needs at least
        // that many entries.
        foreach (List<SpriteRenderer> elem in listOfListRendBody)
        {
            foreach (SpriteRenderer rendX in elem)
            {
                rendX.sortingOrder = listSortingOrders[orderInd];
                ++orderInd;
            }
        }
    }

    /// <summary>
    /// For each colour group g, loads every Sprite under Bodies/Body{b}/Group{g} and walks the
    /// group's renderers using its count list. A run of 1 or 2 renderers gets the same sprite. For
    /// body 0, group 1 (counts 2, 1, 2, 2), arm1 and arm2 get sprite 0, body slot 1 gets sprite 1,
    /// both legs get sprite 2 and both shoes get sprite 3. The folder needs at least as many
    /// sprites as the count list has entries.
    /// </summary>
    public virtual void LoadColorableSpritesToGroupsOfBodyRends(
        int _chosenBodyInd
    )
    {
        int groupCounter = 0;

        foreach (List<SpriteRenderer> elem in listGroupsOfBodyRends)
        {
            UnityEngine.Object[] loader = Resources.LoadAll(
                "Bodies/Body" + _chosenBodyInd + "/Group" + groupCounter,
                typeof(Sprite)
            );

            List<Sprite> spriteList = new List<Sprite>();

            foreach (UnityEngine.Object sprite in loader)
                spriteList.Add((Sprite)sprite);

            // The run counters are declared inside the group loop, so they restart for each group
            // and a pair never spans two groups.
            List<int> skinnedRendsCountArray =
                listCurrentBodyRendCounters[groupCounter];

            int listCounter = 0;
            int skinnedRendsCounterX = 0;

            foreach (SpriteRenderer rendX in listGroupsOfBodyRends[groupCounter])
            {
                if (skinnedRendsCountArray[listCounter] == 1)
                {
                    rendX.sprite = spriteList[listCounter];
                    listCounter++;
                }
                else if (skinnedRendsCountArray[listCounter] == 2)
                {
                    if (skinnedRendsCounterX == 0)
                    {
                        rendX.sprite = spriteList[listCounter];
                        skinnedRendsCounterX++;
                    }
                    else
                        if (skinnedRendsCounterX ==
                            1)
                        {
                            rendX.sprite = spriteList[listCounter];
                            listCounter++;
                            skinnedRendsCounterX = 0;
                        }
                }
            }

            groupCounter++;
        }
    }

    /// <summary>
    /// Appends nroGroupsOfBodyRends empty groups. It relies on listGroupsOfBodyRends having just
    /// been recreated, so indices 0 up to the count are the new groups.
    /// </summary>
    public virtual void InitListGroupsOfBodyRends()
    {
        for (int i = 0; i < nroGroupsOfBodyRends; ++i)
            listGroupsOfBodyRends.Add(new List<SpriteRenderer>());
    }

    /// <summary>
    /// Assigns renderers to colour groups per body index and sets each group's sprite-run counts.
    /// Only slots 0 to 2 of a part are ever grouped; other slots get no group sprite or colour, and
    /// slots 5 and 6 keep their shadow and static sprites. Each group's size must equal the sum of
    /// its count list. Any other body index leaves the group list empty and nroGroupsOfBodyRends
    /// unchanged.
    /// </summary>
    public virtual void InitGroupsOfBodyRends(int _chosenBodyInd)
    {
        listGroupsOfBodyRends = new List<List<SpriteRenderer>>();



                // Body 0 has 3 groups. Group 0 is body slot 0 with both legs and both shoes (5
                // renderers, counts 1 + 2 + 2). Group 1 is both arms plus 5 renderers from slot 1
                // (7 in all). Group 2 is the two forearms.
                if (_chosenBodyInd ==
                    0)
                {
                    nroGroupsOfBodyRends = 3;
                    InitListGroupsOfBodyRends();
                    listGroupsOfBodyRends[0].Add(
                        listRendBody[0]
                    );

                    listGroupsOfBodyRends[0].Add(
                        listRendLeg1[0]
                    );

                    listGroupsOfBodyRends[0].Add(
                        listRendLeg2[0]
                    );

                    listGroupsOfBodyRends[0].Add(
                        listRendShoe1[0]
                    );

                    listGroupsOfBodyRends[0].Add(
                        listRendShoe2[0]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendArm1[0]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendArm2[0]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendBody[1]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendLeg1[1]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendLeg2[1]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendShoe1[1]
                    );

                    listGroupsOfBodyRends[1].Add(
                        listRendShoe2[1]
                    );

                    listGroupsOfBodyRends[2].Add(
                        listRendForeArm1[0]
                    );

                    listGroupsOfBodyRends[2].Add(
                        listRendForeArm2[0]
                    );

                    listCurrentBodyRendCounters =
                        new List<List<int>>(
                            new List<int>[]
                            {
                                new List<int>(new int[] { 1, 2, 2 }),
                                new List<int>(new int[] { 2, 1, 2, 2 }),
                                new List<int>(new int[] { 2 })
                            }
                        );
                }
                else
                    if (_chosenBodyInd ==
                        1)
                    {
                        // Body 1 has 6 groups. Group 0 holds both arms and then the body (2 + 1),
                        // and shoe slots 1 and 2 each form their own pair.
                        nroGroupsOfBodyRends = 6;
                        InitListGroupsOfBodyRends();
                        listGroupsOfBodyRends[0].Add(
                            listRendArm1[0]
                        );

                        listGroupsOfBodyRends[0].Add(
                            listRendArm2[0]
                        );

                        listGroupsOfBodyRends[0].Add(
                            listRendBody[0]
                        );

                        listGroupsOfBodyRends[1].Add(
                            listRendArm1[1]
                        );

                        listGroupsOfBodyRends[1].Add(
                            listRendArm2[1]
                        );

                        listGroupsOfBodyRends[2].Add(
                            listRendForeArm1[0]
                        );

                        listGroupsOfBodyRends[2].Add(
                            listRendForeArm2[0]
                        );

                        listGroupsOfBodyRends[3].Add(
                            listRendLeg1[0]
                        );

                        listGroupsOfBodyRends[3].Add(
                            listRendLeg2[0]
                        );

                        listGroupsOfBodyRends[3].Add(
                            listRendShoe1[0]
                        );

                        listGroupsOfBodyRends[3].Add(
                            listRendShoe2[0]
                        );

                        listGroupsOfBodyRends[4].Add(
                            listRendShoe1[1]
                        );

                        listGroupsOfBodyRends[4].Add(
                            listRendShoe2[1]
                        );

                        listGroupsOfBodyRends[5].Add(
                            listRendShoe1[2]
                        );

                        listGroupsOfBodyRends[5].Add(
                            listRendShoe2[2]
                        );

                        listCurrentBodyRendCounters =
                            new List<List<int>>(
                                new List<int>[]
                                {
                                    new List<int>(new int[] { 2, 1 }),
                                    new List<int>(new int[] { 2 }),
                                    new List<int>(new int[] { 2 }),
                                    new List<int>(new int[] { 2, 2 }),
                                    new List<int>(new int[] { 2 }),
                                    new List<int>(new int[] { 2 })
                                }
                            );
                    }
                    else
                        if (_chosenBodyInd ==
                            2)
                        {
                            // Body 2 has the same shape as body 1, except that the forearms join
                            // group 0 (counts 2, 1, 2) and body slot 1 is a group of its own.
                            nroGroupsOfBodyRends = 6;
                            InitListGroupsOfBodyRends();
                            listGroupsOfBodyRends[0].Add(
                                listRendArm1[0]
                            );

                            listGroupsOfBodyRends[0].Add(
                                listRendArm2[0]
                            );

                            listGroupsOfBodyRends[0].Add(
                                listRendBody[0]
                            );

                            listGroupsOfBodyRends[0].Add(
                                listRendForeArm1[0]
                            );

                            listGroupsOfBodyRends[0].Add(
                                listRendForeArm2[0]
                            );

                            listGroupsOfBodyRends[1].Add(
                                listRendBody[1]
                            );

                            listGroupsOfBodyRends[2].Add(
                                listRendForeArm1[1]
                            );

                            listGroupsOfBodyRends[2].Add(
                                listRendForeArm2[1]
                            );

                            listGroupsOfBodyRends[3].Add(
                                listRendLeg1[0]
                            );

                            listGroupsOfBodyRends[3].Add(
                                listRendLeg2[0]
                            );

                            listGroupsOfBodyRends[3].Add(
                                listRendShoe1[0]
                            );

                            listGroupsOfBodyRends[3].Add(
                                listRendShoe2[0]
                            );

                            listGroupsOfBodyRends[4].Add(
                                listRendShoe1[1]
                            );

                            listGroupsOfBodyRends[4].Add(
                                listRendShoe2[1]
                            );

                            listGroupsOfBodyRends[5].Add(
                                listRendShoe1[2]
                            );

                            listGroupsOfBodyRends[5].Add(
                                listRendShoe2[2]
                            );

                            listCurrentBodyRendCounters =
                                new List<List<int>>(
                                    new List<int>[]
                                    {
                                        new List<int>(new int[] { 2, 1, 2 }),
                                        new List<int>(new int[] { 1 }),
                                        new List<int>(new int[] { 2 }),
                                        new List<int>(new int[] { 2, 2 }),
                                        new List<int>(new int[] { 2 }),
                                        new List<int>(new int[] { 2 })
                                    }
                                );
                        }
                        else
                            if (_chosenBodyInd ==
                                3)
                            {
                                // Body 3 has 8 groups; body slots 0, 1 and 2 each get their own
                                // colour.
                                nroGroupsOfBodyRends = 8;
                                InitListGroupsOfBodyRends();
                                listGroupsOfBodyRends[0].Add(
                                    listRendBody[0]
                                );

                                listGroupsOfBodyRends[1].Add(
                                    listRendBody[1]
                                );

                                listGroupsOfBodyRends[2].Add(
                                    listRendBody[2]
                                );

                                listGroupsOfBodyRends[3].Add(
                                    listRendArm1[0]
                                );

                                listGroupsOfBodyRends[3].Add(
                                    listRendArm2[0]
                                );

                                listGroupsOfBodyRends[4].Add(
                                    listRendForeArm1[0]
                                );

                                listGroupsOfBodyRends[4].Add(
                                    listRendForeArm2[0]
                                );

                                listGroupsOfBodyRends[5].Add(
                                    listRendLeg1[0]
                                );

                                listGroupsOfBodyRends[5].Add(
                                    listRendLeg2[0]
                                );

                                listGroupsOfBodyRends[5].Add(
                                    listRendShoe1[0]
                                );

                                listGroupsOfBodyRends[5].Add(
                                    listRendShoe2[0]
                                );

                                listGroupsOfBodyRends[6].Add(
                                    listRendShoe1[1]
                                );

                                listGroupsOfBodyRends[6].Add(
                                    listRendShoe2[1]
                                );

                                listGroupsOfBodyRends[7].Add(
                                    listRendShoe1[2]
                                );

                                listGroupsOfBodyRends[7].Add(
                                    listRendShoe2[2]
                                );

                                listCurrentBodyRendCounters =
                                    new List<List<int>>(
                                        new List<int>[]
                                        {
                                            new List<int>(new int[] { 1 }),
                                            new List<int>(new int[] { 1 }),
                                            new List<int>(new int[] { 1 }),
                                            new List<int>(new int[] { 2 }),
                                            new List<int>(new int[] { 2 }),
                                            new List<int>(new int[] { 2, 2 }),
                                            new List<int>(new int[] { 2 }),
                                            new List<int>(new int[] { 2 })
                                        }
                                    );
                            }
                            else
                                if (_chosenBodyInd ==
                                    4)
                                {
                                    // Body 4 puts both arms in group 0, then body slots 0 and 1
                                    // singly (counts 2, 1, 1). listGroupsOfBodyRends[0][3] is
                                    // therefore body slot 1, the renderer that
                                    // ExtraSettingsForGirl works on.
                                    nroGroupsOfBodyRends = 5;
                                    InitListGroupsOfBodyRends();
                                    listGroupsOfBodyRends[0].Add(
                                        listRendArm1[0]
                                    );

                                    listGroupsOfBodyRends[0].Add(
                                        listRendArm2[0]
                                    );

                                    listGroupsOfBodyRends[0].Add(
                                        listRendBody[0]
                                    );

                                    listGroupsOfBodyRends[0].Add(
                                        listRendBody[1]
                                    );

                                    listGroupsOfBodyRends[1].Add(
                                        listRendForeArm1[0]
                                    );

                                    listGroupsOfBodyRends[1].Add(
                                        listRendForeArm2[0]
                                    );

                                    listGroupsOfBodyRends[2].Add(
                                        listRendLeg1[0]
                                    );

                                    listGroupsOfBodyRends[2].Add(
                                        listRendLeg2[0]
                                    );

                                    listGroupsOfBodyRends[2].Add(
                                        listRendShoe1[0]
                                    );

                                    listGroupsOfBodyRends[2].Add(
                                        listRendShoe2[0]
                                    );

                                    listGroupsOfBodyRends[3].Add(
                                        listRendShoe1[1]
                                    );

                                    listGroupsOfBodyRends[3].Add(
                                        listRendShoe2[1]
                                    );

                                    listGroupsOfBodyRends[4].Add(
                                        listRendShoe1[2]
                                    );

                                    listGroupsOfBodyRends[4].Add(
                                        listRendShoe2[2]
                                    );

                                    listCurrentBodyRendCounters =
                                        new List<List<int>>(
                                            new List<int>[]
                                            {
                                                new List<int>(new int[] { 2, 1, 1 }),
                                                new List<int>(new int[] { 2 }),
                                                new List<int>(new int[] { 2, 2 }),
                                                new List<int>(new int[] { 2 }),
                                                new List<int>(new int[] { 2 })
                                            }
                                        );
                                }
    }

    /// <summary>
    /// Default RGB triples for each colour group of the body, in group order. The counts 3, 6, 6, 8
    /// and 5 for bodies 0 to 4 match the nroGroupsOfBodyRends values set in InitGroupsOfBodyRends.
    /// Any other index leaves the list empty.
    /// </summary>
    public virtual void UpdateListDftColorValuesBody(int _chosenBodyInd)
    {
        listDftColorValueArraysBodyGroups = new List<float[]>();


                if (_chosenBodyInd ==
                    0)
                {
                    listDftColorValueArraysBodyGroups.Add(
                        new float[] { 0.14f, 0.478f, 0.717f }
                    );

                    listDftColorValueArraysBodyGroups.Add(
                        new float[] { 0.975f, 0.975f, 0.975f }
                    );

                    listDftColorValueArraysBodyGroups.Add(
                        new float[] { 0.14f, 0.478f, 0.717f }
                    );
                }
                else
                    if (_chosenBodyInd ==
                        1)
                    {
                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.975f, 0.975f, 0.975f }
                        );

                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.25f, 0.25f, 0.25f }
                        );

                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.815f, 0.585f, 0.585f }
                        );

                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.335f, 0.535f, 0.735f }
                        );

                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.725f, 0.725f, 0.725f }
                        );

                        listDftColorValueArraysBodyGroups.Add(
                            new float[] { 0.32f, 0.32f, 0.32f }
                        );
                    }
                    else
                        if (_chosenBodyInd ==
                            2)
                        {
                            listDftColorValueArraysBodyGroups.Add(
                                new float[] { 0.46f, 0.58f, 0.16f }
                            );

                            listDftColorValueArraysBodyGroups.Add(
                                new float[] { 0.925f, 0.275f, 0.16f }
                            );

                            listDftColorValueArraysBodyGroups.Add(
                                new float[] {
                                0.815f, 0.585f, 0.585f }
                            );

                            listDftColorValueArraysBodyGroups.Add(
                                new float[] { 0.415f, 0.545f, 0.74f }
                            );

                            listDftColorValueArraysBodyGroups.Add(
                                new float[] { 0.7f, 0.7f, 0.7f }
                            );

                            listDftColorValueArraysBodyGroups.Add(
                                new float[] { 0.38f, 0.29f, 0.24f }
                            );
                        }
                        else
                            if (_chosenBodyInd ==
                                3)
                            {
                                listDftColorValueArraysBodyGroups.Add(
                                    new float[] { 0.26f, 0.56f, 0.85f }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[]
                                    {
                                        0.925f,
                                        0.275f,
                                        0.16f
                                    }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[] { 0.9f, 0.9f, 0.9f }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[]
                                    {
                                        0.89f,
                                        0.865f,
                                        0.87f
                                    }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[]
                                    {
                                        0.815f,
                                        0.585f,
                                        0.585f
                                    }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[] { 0.52f, 0.33f, 0.19f }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[]
                                    {
                                        0.81f,
                                        0.82f,
                                        0.815f
                                    }
                                );

                                listDftColorValueArraysBodyGroups.Add(
                                    new float[]
                                    {
                                        0.18f,
                                        0.18f,
                                        0.18f
                                    }
                                );
                            }
                            else
                                if (_chosenBodyInd ==
                                    4)
                                {
                                    listDftColorValueArraysBodyGroups.Add(
                                        new float[]
                                        {
                                            0.9f,
                                            0.9f,
                                            0.9f
                                        }
                                    );

                                    listDftColorValueArraysBodyGroups.Add(
                                        new float[]
                                        {
                                            0.815f,
                                            0.585f,
                                            0.585f
                                        }
                                    );

                                    listDftColorValueArraysBodyGroups.Add(
                                        new float[]
                                        {
                                            0.765f,
                                            0.485f,
                                            0.627f
                                        }
                                    );

                                    listDftColorValueArraysBodyGroups.Add(
                                        new float[]
                                        {
                                            0.37f,
                                            0.437f,
                                            0.83f
                                        }
                                    );

                                    listDftColorValueArraysBodyGroups.Add(
                                        new float[]
                                        {
                                            0.5f,
                                            0.37f,
                                            0.25f
                                        }
                                    );
                                }
    }

    /// <summary>
    /// Gives every renderer in group g the g-th current RGB triple with alpha 1. groupCounter
    /// advances after each group, so both lists must be in the same order and the colour list must
    /// be at least as long.
    /// </summary>
    public virtual void ApplyColorValuesForGroupsOfBodyRends()
    {
        int groupCounter = 0;

        foreach (List<SpriteRenderer> elem in listGroupsOfBodyRends)
        {
            foreach (SpriteRenderer rendX in elem)
            {
                rendX.color = new Color(

                        listCurrentColorValueArraysBodyGroups[groupCounter]
                            [
                                0] ,
                    listCurrentColorValueArraysBodyGroups[groupCounter]
                        [
                            1] ,
                    listCurrentColorValueArraysBodyGroups[groupCounter]
                        [
                            2] ,
                    1f
                );
            }

            groupCounter++;
        }
    }

    /// <summary>
    /// Runs only for body 4. listGroupsOfBodyRends[0][3] (body slot 1) gets a Rigidbody of
    /// girlExtraMass hinged to the Rigidbody on its parent object. It may move only in the XY plane
    /// and rotate only about Z, and it gets a child shadow sprite from
    /// Bodies/Body4/Extras/ShadowGirl.
    /// </summary>
    public virtual void ExtraSettingsForGirl(int _chosenHeadInd, int _chosenBodyInd)
    {
        if (_chosenBodyInd == 4)
        {
            // The guard keeps a second call from adding another Rigidbody and HingeJoint to the
            // same object.
            if (!listGroupsOfBodyRends[0][3].gameObject.rigidbody)
            {
                Rigidbody rb = (Rigidbody)listGroupsOfBodyRends[0][3]
                    .gameObject.AddComponent(typeof(Rigidbody));

                Rigidbody connectedBody = (Rigidbody)listGroupsOfBodyRends[0][3]
                    .gameObject.transform.parent.gameObject.GetComponent(
                        typeof(Rigidbody)
                    );

                HingeJoint hingeJoint =
                    (HingeJoint)rb.gameObject.AddComponent(typeof(HingeJoint));

                rb.mass = girlExtraMass;
                rb.drag = 0;
                rb.angularDrag = 0;

                rb.constraints = RigidbodyConstraints.FreezeRotationX
                    | RigidbodyConstraints.FreezeRotationY
                    | RigidbodyConstraints.FreezePositionZ;

                hingeJoint.connectedBody = connectedBody;
                hingeJoint.anchor = new Vector3(0.18f, 0.32f, 0);
                hingeJoint.connectedAnchor = new Vector3(0.18f, 0.32f, 0);
            }

            GameObject shadow = null;
            shadow = new GameObject("ShadowPassengerGirl");
            shadow.transform.SetParent(
                listGroupsOfBodyRends[0][3].transform
            );

            shadow.transform.localPosition = new Vector3(0, 0, 0);
            shadow.transform.localRotation = Quaternion.identity;

            SpriteRenderer shadowSR =
                (SpriteRenderer)shadow.AddComponent(typeof(SpriteRenderer));

            shadowSR.sprite = Resources.Load<Sprite>(
                "Bodies/Body" + _chosenBodyInd
                + "/Extras/"
                + "ShadowGirl"
            );

            // Runs after SetAllSortingOrdersForBodyRends, so for body 4 the piece drops from entry
            // 1's value of 39 to 38. That puts it one below the rest of the body part's front
            // slots (39) but still above its slot 5 (35).
            listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3]
                .sortingOrder - 1;
        }
    }

    /// <summary>
    /// Hides every head and body renderer of one position. bikePosInd must be below the number of
    /// positions built, which is 1 for a bicycle.
    /// </summary>
    public virtual void DisablePassengerPosRend(int bikePosInd)
    {
        foreach (SpriteRenderer elem in listOfListRendHead[bikePosInd])
            elem.gameObject.SetActive(false);

        foreach (List<SpriteRenderer> elemOfListOfListRendX in listOfListOfListRendBodyAllBikerPos[bikePosInd])
            foreach (SpriteRenderer elemX in elemOfListOfListRendX)
                elemX.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows every head and body renderer of one position again, overriding any hiding that
    /// howManyHeads caused at init for that position.
    /// </summary>
    public virtual void EnablePassengerPosRend(int bikePosInd)
    {
        foreach (SpriteRenderer elem in listOfListRendHead[bikePosInd])
            elem.gameObject.SetActive(true);

        foreach (List<SpriteRenderer> elemOfListOfListRendX in listOfListOfListRendBodyAllBikerPos[bikePosInd])
            foreach (SpriteRenderer elemX in elemOfListOfListRendX)
                elemX.gameObject.SetActive(true);
    }

    public PassengerColorTrackScript() {}
}
