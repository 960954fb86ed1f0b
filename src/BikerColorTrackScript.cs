/*
 * Dresses the biker rigs found in the scene as "BikerPos0", "BikerPos1" and so on. Each rig's head
 * and body SpriteRenderers get sprites loaded from Resources, RGB colors read from PlayerPrefs
 * with hard-coded per-head and per-body defaults, and fixed sorting orders. InitBikerColors builds
 * the head for every position and then the body, and each per-position pass rebuilds shared fields
 * such as listRendHead and listOfListRendBody, so after setup those fields hold the last position
 * built. Non-bicycle rigs keep only position 0 visible, and EnableBikerPosRend and
 * DisableBikerPosRend toggle one position afterwards. InitRagdollColors copies the finished look
 * onto a ragdoll, and body index 4 gets an extra hinged physics piece with a shadow in both
 * places.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BikerColorTrackScript : FirstScript
{
	public int maxVariationsHead;
	public int maxRendHead;
	/// <summary>
	/// How many head renderers, counted from index 0, take a color; set per head index by
	/// UpdateListDftColorValuesHead (3 to 5), while all 7 renderers get sprites.
	/// </summary>
	public int nroEnabledRendHead;
	public SpriteRenderer shadowRendHead;
	public SpriteRenderer staticRendHead;
	/// <summary>
	/// One inner list per biker position, each holding that position's 7 head renderers in child
	/// order.
	/// </summary>
	public List<List<SpriteRenderer>> listOfListRendHead;
	/// <summary>
	/// Head renderers of the position most recently passed to InitHeadColors; the list is replaced
	/// on each call.
	/// </summary>
	public List<SpriteRenderer> listRendHead;
	/// <summary>
	/// Default RGB triples, one per colored head part; used as PlayerPrefs fallbacks and rebuilt
	/// for each head index.
	/// </summary>
	public List<float[]> listDftColorValueArraysHead;
	public List<float[]> listCurrentColorValueArraysHead;
	public List<int> listSortingOrdersForRendHead;
	public int maxVariationsBody;
	public int maxRendBody;
	public int nroGroupsOfBodyRends;
	/// <summary>
	/// Per position, the nine part lists that InitBodyColors returns, each holding 7 renderers.
	/// </summary>
	public List<List<List<SpriteRenderer>>> listOfListOfListRendBodyAllBikerPos;
	/// <summary>
	/// Nine part lists in a fixed order: body, arm1, arm2, forearm1, forearm2, leg1, leg2, shoe1,
	/// shoe2. That order matches the scene children 1 to 9 and the 63-entry sorting tables.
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
	/// Color groups: renderers picked from the part lists that share one RGB value and one sprite
	/// folder per group.
	/// </summary>
	public List<List<SpriteRenderer>> listGroupsOfBodyRends;
	/// <summary>
	/// Per group, one count per sprite: 1 means one renderer uses that sprite, 2 means two
	/// consecutive renderers share it. The counts of a group add up to its renderer count.
	/// </summary>
	public List<List<int>> listCurrentBodyRendCounters;
	public List<float[]> listDftColorValueArraysBodyGroups;
	public List<float[]> listCurrentColorValueArraysBodyGroups;
	public List<int> listSortingOrdersForRendBody;
	/// <summary>
	/// Mass given to the Rigidbody added to the extra piece for body index 4.
	/// </summary>
	public float girlExtraMass;
	public CharacterType bikerCharacterType;

	/// <summary>
	/// Sets the fixed sizes that the loops below rely on: 7 renderers per head and per body part.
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
	/// Head must run first: InitAllHeadColors also sets bikerCharacterType. Both calls walk the
	/// same BikerPos objects.
	/// </summary>
	public virtual void InitBikerColors(VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxBikerPos)
	{
		InitAllHeadColors(_vehicleType, _chosenHeadInd, _chosenBodyInd, _maxBikerPos);
		InitAllBodyColors(_vehicleType, _chosenHeadInd, _chosenBodyInd, _maxBikerPos);
	}

	/// <summary>
	/// Copies sprites and colors as they stand now. Head pieces come from position 0; body pieces
	/// come from listOfListRendBody, which holds the last position initialized. Ragdoll child 0
	/// must hold 7 head pieces and children 1 to 9 the body parts, each with 7 pieces.
	/// </summary>
	public virtual void InitRagdollColors(GameObject ragdoll, int _chosenBodyInd)
	{
		// Ragdoll head orders: pieces 0 to 4 at 31, piece 5 at 20 below them, piece 6 at 32 on
		// top.
		List<int> headSortingOrders = new List<int>(new int[]{ 31, 31, 31, 31, 31, 20, 32 });
		SpriteRenderer spriteRenderer = null;
		for (int i = 0; i < maxRendHead; i++)
		{
			spriteRenderer = (SpriteRenderer) ragdoll.transform.GetChild(0).transform.GetChild(i).GetComponent(typeof(SpriteRenderer));
			spriteRenderer.sprite = this.listOfListRendHead[0][i].sprite;
			spriteRenderer.color = this.listOfListRendHead[0][i].color;
			spriteRenderer.sortingOrder = headSortingOrders[i];
		}
		List<int> bodySortingOrders = null;
		// The two tables differ only at index 13 (arm1, piece 6): 31 for body 3 and 38 otherwise.
		// Each part takes 7 entries: pieces 0 to 4 share a layer, piece 5 sits lower and piece 6
		// one above. For example leg1 gets 27, 25 and 28.
		if (_chosenBodyInd == 3)
		{
			bodySortingOrders = new List<int>(new int[]{ 29, 29, 29, 29, 29, 25, 30, 37, 37, 37, 37, 37, 25, 31, 4, 4, 4, 4, 4, 0, 5, 35, 35, 35, 35, 35, 25, 36, 2, 2, 2, 2, 2, 0, 3, 27, 27, 27, 27, 27, 25, 28, 6, 6, 6, 6, 6, 0, 7, 33, 33, 33, 33, 33, 25, 34, 8, 8, 8, 8, 8, 0, 9 });
		}
		else
		{
			bodySortingOrders = new List<int>(new int[]{ 29, 29, 29, 29, 29, 25, 30, 37, 37, 37, 37, 37, 25, 38, 4, 4, 4, 4, 4, 0, 5, 35, 35, 35, 35, 35, 25, 36, 2, 2, 2, 2, 2, 0, 3, 27, 27, 27, 27, 27, 25, 28, 6, 6, 6, 6, 6, 0, 7, 33, 33, 33, 33, 33, 25, 34, 8, 8, 8, 8, 8, 0, 9 });
		}
		// Piece k of part j reads entry j * 7 + k. For example forearm1 (j = 3) piece 6 reads
		// entry 27, which is 36.
		for (int j = 0; j < listOfListRendBody.Count; j++)
		{
			for (int k = 0; k < maxRendBody; k++)
			{
				spriteRenderer = (SpriteRenderer) ragdoll.transform.GetChild(1 + j).transform.GetChild(k).GetComponent(typeof(SpriteRenderer));
				spriteRenderer.sprite = this.listOfListRendBody[j][k].sprite;
				spriteRenderer.color = this.listOfListRendBody[j][k].color;
				spriteRenderer.sortingOrder = bodySortingOrders[j * maxRendBody + k];
			}
		}
		if (_chosenBodyInd == 4)
		{
			// Child 1 is the body part and its child 1 is piece 1, the same piece that
			// ExtraSettingsForGirl treats as listRendBody[1] on the live rig.
			Transform girlPieceTransform = ragdoll.transform.GetChild(1).transform.GetChild(1);
			// A new Rigidbody is added here with no check for an existing one.
			Rigidbody rigidbody = (Rigidbody) girlPieceTransform.gameObject.AddComponent(typeof(Rigidbody));
			Rigidbody connectedBody = (Rigidbody) girlPieceTransform.gameObject.transform.parent.gameObject.GetComponent(typeof(Rigidbody));
			HingeJoint hingeJoint = (HingeJoint) rigidbody.gameObject.AddComponent(typeof(HingeJoint));
			rigidbody.mass = girlExtraMass;
			rigidbody.drag = 0;
			rigidbody.angularDrag = 0;
			// Freezing Z position and X/Y rotation keeps the piece moving in the 2D plane and
			// turning only about Z.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			hingeJoint.connectedBody = connectedBody;
			// The same local point is used on both bodies, so the hinge pivots at that offset.
			hingeJoint.anchor = new Vector3(0.18f, 0.32f, 0);
			hingeJoint.connectedAnchor = new Vector3(0.18f, 0.32f, 0);
			GameObject shadow = new GameObject("ShadowPassengerRagdollGirl");
			shadow.transform.SetParent(girlPieceTransform.transform);
			shadow.transform.localPosition = new Vector3(0, 0, 0);
			shadow.transform.localRotation = Quaternion.identity;
			SpriteRenderer shadowRenderer = (SpriteRenderer) shadow.AddComponent(typeof(SpriteRenderer));
			shadowRenderer.sprite = Resources.Load<Sprite>("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
			// The order change below applies to the piece, the shadow's parent, not to the new
			// shadow. Entry 0 of the table minus one puts it just below the first body renderer.
			SpriteRenderer pieceRenderer = (SpriteRenderer) girlPieceTransform.GetComponent(typeof(SpriteRenderer));
			pieceRenderer.sortingOrder = bodySortingOrders[0] - 1;
		}
	}

	/// <summary>
	/// Each call starts listOfListRendHead afresh, so calling again discards the earlier position
	/// lists.
	/// </summary>
	public virtual void InitAllHeadColors(VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxBikerPos)
	{
		if (_vehicleType == VehicleType.Bicycle)
		{
			listOfListRendHead = new List<List<SpriteRenderer>>();
			listOfListRendHead.Add(InitHeadColors(_chosenHeadInd, _chosenBodyInd, 0));
		}
		else
		{
			listOfListRendHead = new List<List<SpriteRenderer>>();
			// Every position gets sprites and colors, not only the visible one; EnableBikerPosRend
			// can show them later without reloading.
			for (int i = 0; i < _maxBikerPos; i++)
			{
				listOfListRendHead.Add(InitHeadColors(_chosenHeadInd, _chosenBodyInd, i));
			}
			// Starts at 1, so position 0 stays active. With _maxBikerPos of 0 or 1 nothing is
			// hidden.
			for (int j = 1; j < _maxBikerPos; j++)
			{
				foreach (SpriteRenderer spriteRenderer in listOfListRendHead[j])
				{
					spriteRenderer.gameObject.SetActive(false);
				}
			}
		}
		// The character type follows the body index alone; the head index plays no part.
		if (_chosenBodyInd == 4)
		{
			bikerCharacterType = CharacterType.Female;
		}
		else
		{
			bikerCharacterType = CharacterType.Male;
		}
	}

	/// <summary>
	/// Builds one position's head: it finds "BikerPos" + posInd, loads 7 sprites into child 0's
	/// renderers, colors the first nroEnabledRendHead of them and sets the sort orders. It
	/// overwrites listRendHead and listCurrentColorValueArraysHead, so the caller must keep the
	/// returned list.
	/// </summary>
	public virtual List<SpriteRenderer> InitHeadColors(int _chosenHeadInd, int _chosenBodyInd, int posInd)
	{
		listRendHead = new List<SpriteRenderer>();
		// Must come before the color loop: it sets nroEnabledRendHead and the default arrays read
		// there. An index outside 0 to 4 leaves both lists empty and nroEnabledRendHead at its
		// previous value.
		UpdateListDftColorValuesHead(_chosenHeadInd);
		listCurrentColorValueArraysHead = new List<float[]>();
		string headSpritePrefix = null;
		// Head 3 with body 4 loads from a "Girl" subfolder. For example head 2 loads
		// "Heads/Head2/Head2-0" through "Heads/Head2/Head2-6".
		if (_chosenHeadInd == 3 && _chosenBodyInd == 4)
		{
			headSpritePrefix = "Heads/Head" + _chosenHeadInd + "/Girl" + "/Head" + _chosenHeadInd + "-";
		}
		else
		{
			headSpritePrefix = "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";
		}
		Transform bikerPos = GameObject.Find("BikerPos" + posInd).transform;
		SpriteRenderer spriteRenderer;
		ConfigurableJoint configurableJoint = (ConfigurableJoint) bikerPos.GetChild(0).GetComponent(typeof(ConfigurableJoint));
		// angularZLimit returns a copy of the struct, so the spring is changed on the copy and the
		// whole limit is assigned back.
		SoftJointLimit angularZLimit = configurableJoint.angularZLimit;
		angularZLimit.spring = 1000;
		configurableJoint.angularZLimit = angularZLimit;
		spriteRenderer = null;
		for (int rendInd = 0; rendInd < maxRendHead; rendInd++)
		{
			spriteRenderer = (SpriteRenderer) bikerPos.GetChild(0).transform.GetChild(rendInd).GetComponent(typeof(SpriteRenderer));
			spriteRenderer.sprite = Resources.Load<Sprite>(headSpritePrefix + rendInd);
			listRendHead.Add(spriteRenderer);
		}
		// Each key joins head index, part index and channel, for example
		// "HeadInd2HeadPartInd0ColorComp:r". When the key is absent the matching default component
		// is returned.
		for (int i = 0; i < nroEnabledRendHead; i++)
		{
			listCurrentColorValueArraysHead.Add(new float[]{ PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", listDftColorValueArraysHead[i][0]), PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", listDftColorValueArraysHead[i][1]), PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", listDftColorValueArraysHead[i][2]) });
		}
		// Renderers past nroEnabledRendHead keep whatever color they already had.
		ApplyColorValues(nroEnabledRendHead, listRendHead, listCurrentColorValueArraysHead);
		UpdateListSortingOrdersForRendsHead();
		return listRendHead;
	}

	/// <summary>
	/// Sets renderers 0 to amountOfEnabledColorSRsX - 1 from matching RGB triples, always with
	/// alpha 1. Both lists must have at least that many entries.
	/// </summary>
	public virtual void ApplyColorValues(int amountOfEnabledColorSRsX, List<SpriteRenderer> listColorSRsX, List<float[]> listCurrentColorValueArraysX)
	{
		for (int i = 0; i < amountOfEnabledColorSRsX; i++)
		{
			listColorSRsX[i].color = new Color(listCurrentColorValueArraysX[i][0], listCurrentColorValueArraysX[i][1], listCurrentColorValueArraysX[i][2], 1f);
		}
	}

	/// <summary>
	/// Walks the 7-entry table set by UpdateListDftColorValuesHead, so listRendHead must already
	/// hold 7 renderers.
	/// </summary>
	public virtual void UpdateListSortingOrdersForRendsHead()
	{
		for (int i = 0; i < listSortingOrdersForRendHead.Count; i++)
		{
			listRendHead[i].sortingOrder = listSortingOrdersForRendHead[i];
		}
	}

	/// <summary>
	/// Chooses the per-head defaults. Orders 21, 10 and 22 place piece 5 below pieces 0 to 4 and
	/// piece 6 on top. Heads 2 and 4 lift piece 3 to 22 and piece 6 to 23.
	/// </summary>
	public virtual void UpdateListDftColorValuesHead(int chosenHeadInd)
	{
		listDftColorValueArraysHead = new List<float[]>();
		listSortingOrdersForRendHead = new List<int>();
		switch (chosenHeadInd)
		{
		case 0:
		{
			nroEnabledRendHead = 4;
			listDftColorValueArraysHead.Add(new float[]{ 0.14f, 0.478f, 0.717f });
			listDftColorValueArraysHead.Add(new float[]{ 0.975f, 0.975f, 0.975f });
			listDftColorValueArraysHead.Add(new float[]{ 0.14f, 0.478f, 0.717f });
			listDftColorValueArraysHead.Add(new float[]{ 0.517f, 0.564f, 0.419f });
			listSortingOrdersForRendHead = new List<int>(new int[]{ 21, 21, 21, 21, 21, 10, 22 });
			break;
		}
		case 1:
		{
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add(new float[]{ 0.773f, 0.945f, 0.875f });
			listDftColorValueArraysHead.Add(new float[]{ 0.68f, 0.7f, 0.2f });
			listDftColorValueArraysHead.Add(new float[]{ 0.9f, 0.95f, 0.95f });
			listDftColorValueArraysHead.Add(new float[]{ 0.9f, 0.7f, 0.3f });
			listDftColorValueArraysHead.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listSortingOrdersForRendHead = new List<int>(new int[]{ 21, 21, 21, 21, 21, 10, 22 });
			break;
		}
		case 2:
		{
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add(new float[]{ 1f, 1f, 1f });
			listDftColorValueArraysHead.Add(new float[]{ 0.93f, 0.46f, 0.46f });
			listDftColorValueArraysHead.Add(new float[]{ 0.195f, 0.56f, 0.775f });
			listDftColorValueArraysHead.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listDftColorValueArraysHead.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listSortingOrdersForRendHead = new List<int>(new int[]{ 21, 21, 21, 22, 21, 10, 23 });
			break;
		}
		case 3:
		{
			nroEnabledRendHead = 3;
			listDftColorValueArraysHead.Add(new float[]{ 0.225f, 0.2f, 0.2f });
			listDftColorValueArraysHead.Add(new float[]{ 0.915f, 0.915f, 0.915f });
			listDftColorValueArraysHead.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listSortingOrdersForRendHead = new List<int>(new int[]{ 21, 21, 21, 21, 21, 10, 22 });
			break;
		}
		case 4:
		{
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add(new float[]{ 1f, 1f, 1f });
			listDftColorValueArraysHead.Add(new float[]{ 0.735f, 0.125f, 0f });
			listDftColorValueArraysHead.Add(new float[]{ 0.15f, 0.15f, 0.15f });
			listDftColorValueArraysHead.Add(new float[]{ 0.6f, 0.6f, 0.6f });
			listDftColorValueArraysHead.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listSortingOrdersForRendHead = new List<int>(new int[]{ 21, 21, 21, 22, 21, 10, 23 });
			break;
		}
		}
	}

	/// <summary>
	/// Follows the same pattern as InitAllHeadColors: bicycles build position 0 only, other
	/// vehicles build every position and then hide positions 1 and above.
	/// </summary>
	public virtual void InitAllBodyColors(VehicleType _vehicleType, int _chosenHeadInd, int _chosenBodyInd, int _maxBikerPos)
	{
		listOfListOfListRendBodyAllBikerPos = new List<List<List<SpriteRenderer>>>();
		if (_vehicleType == VehicleType.Bicycle)
		{
			listOfListOfListRendBodyAllBikerPos.Add(InitBodyColors(_chosenHeadInd, _chosenBodyInd, 0));
		}
		else
		{
			for (int i = 0; i < _maxBikerPos; i++)
			{
				listOfListOfListRendBodyAllBikerPos.Add(InitBodyColors(_chosenHeadInd, _chosenBodyInd, i));
			}
			for (int j = 1; j < _maxBikerPos; j++)
			{
				foreach (List<SpriteRenderer> partRends in listOfListOfListRendBodyAllBikerPos[j])
				{
					foreach (SpriteRenderer spriteRenderer in partRends)
					{
						spriteRenderer.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds one position's body. The nine part lists are created first, then filled from the
	/// scene, then given shadow, static and group sprites, colors, sort orders and the body-4
	/// extras. The steps must run in this order, because each reads what the step before it filled.
	/// </summary>
	public virtual List<List<SpriteRenderer>> InitBodyColors(int _chosenHeadInd, int _chosenBodyInd, int posInd)
	{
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
		// Fills each of the nine lists with 7 renderers, which the fixed indexes 5 and 6 used next
		// depend on.
		ListAllBodyRends(posInd);
		LoadShadowSpritesForBodyRends(_chosenBodyInd);
		// For chosenCarInd 9 to 14, 18 to 20 or 26, the nested checks work out to this: bodies 1
		// to 4 replace the body part's shadow (piece 5) with "Shadow-0b". Body 0 keeps "Shadow-0".
		// This runs after LoadShadowSpritesForBodyRends so that it overwrites that sprite.
		if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
		{
			if (_chosenBodyInd == 1)
			{
				listOfListRendBody[0][5].sprite = (Sprite) Resources.Load("Bodies/Body" + _chosenBodyInd + "/Extras/" + "Shadow-0b", typeof(Sprite));
			}
			else if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
			{
				if (_chosenBodyInd == 2)
				{
					listOfListRendBody[0][5].sprite = (Sprite) Resources.Load("Bodies/Body" + _chosenBodyInd + "/Extras/" + "Shadow-0b", typeof(Sprite));
				}
				else if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
				{
					if (_chosenBodyInd == 3)
					{
						listOfListRendBody[0][5].sprite = (Sprite) Resources.Load("Bodies/Body" + _chosenBodyInd + "/Extras/" + "Shadow-0b", typeof(Sprite));
					}
					else if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
					{
						if (_chosenBodyInd == 4)
						{
							listOfListRendBody[0][5].sprite = (Sprite) Resources.Load("Bodies/Body" + _chosenBodyInd + "/Extras/" + "Shadow-0b", typeof(Sprite));
						}
					}
				}
			}
		}
		LoadStaticSpritesForBodyRends(_chosenBodyInd);
		// Group membership and per-group sprite counts must exist before sprites and colors are
		// applied to groups.
		InitGroupsOfBodyRends(_chosenBodyInd);
		LoadSpritesToGroupsOfBodyRends(_chosenBodyInd);
		// Keys follow the head pattern, for example "BodyInd1BodyGroupInd0ColorComp:r". The number
		// of defaults per body (3, 6, 6, 8, 5) matches nroGroupsOfBodyRends.
		for (int i = 0; i < nroGroupsOfBodyRends; i++)
		{
			listCurrentColorValueArraysBodyGroups.Add(new float[]{ PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", listDftColorValueArraysBodyGroups[i][0]), PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", listDftColorValueArraysBodyGroups[i][1]), PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", listDftColorValueArraysBodyGroups[i][2]) });
		}
		ApplyColorValuesForGroupsOfBodyRends();
		SetAllSortingOrdersForBodyRends(chosenCarInd, _chosenBodyInd);
		// Runs after the sort orders are set, because it lowers one renderer's order relative to
		// the table value.
		ExtraSettingsForGirl(_chosenHeadInd, _chosenBodyInd);
		return listOfListRendBody;
	}

	/// <summary>
	/// The chosenCarInd parameter takes the place of the inherited value inside this method. A
	/// running index walks all 63 renderers in list order, which equals part * 7 + piece.
	/// </summary>
	public virtual void SetAllSortingOrdersForBodyRends(int chosenCarInd, int chosenBodyInd)
	{
		List<int> sortingOrders = null;
		if (chosenBodyInd == 3)
		{
			sortingOrders = new List<int>(new int[]{ 29, 29, 29, 29, 29, 25, 30, 37, 37, 37, 37, 37, 25, 31, 4, 4, 4, 4, 4, 0, 5, 35, 35, 35, 35, 35, 25, 36, 2, 2, 2, 2, 2, 0, 3, 27, 27, 27, 27, 27, 25, 28, 6, 6, 6, 6, 6, 0, 7, 33, 33, 33, 33, 33, 25, 34, 8, 8, 8, 8, 8, 0, 9 });
		}
		else
		{
			sortingOrders = new List<int>(new int[]{ 29, 29, 29, 29, 29, 25, 30, 37, 37, 37, 37, 37, 25, 38, 4, 4, 4, 4, 4, 0, 5, 35, 35, 35, 35, 35, 25, 36, 2, 2, 2, 2, 2, 0, 3, 27, 27, 27, 27, 27, 25, 28, 6, 6, 6, 6, 6, 0, 7, 33, 33, 33, 33, 33, 25, 34, 8, 8, 8, 8, 8, 0, 9 });
		}
		int orderInd = 0;
		foreach (List<SpriteRenderer> partRends in listOfListRendBody)
		{
			foreach (SpriteRenderer spriteRenderer in partRends)
			{
				spriteRenderer.sortingOrder = sortingOrders[orderInd];
				orderInd++;
			}
		}
	}

	public virtual void LoadStaticSpritesForBodyRends(int chosenBodyInd)
	{
		string staticSpritePrefix = "Bodies/Body" + chosenBodyInd + "/" + "Static-";
		// One entry per sprite: 1 for the body list and 2 for each pair. With nine lists this
		// loads "Static-0" for the body, "Static-1" for both arms, then 2 for the forearms, 3 for
		// the legs and 4 for the shoes.
		List<int> listsPerSprite = new List<int>(new int[]{ 1, 2, 2, 2, 2 });
		int spriteInd = 0;
		int pairCounter = 0;
		foreach (List<SpriteRenderer> partRends in listOfListRendBody)
		{
			// A value of 1 advances the sprite index after one list. A value of 2 advances it only
			// after the second list of a pair, using pairCounter to count within the pair.
			if (listsPerSprite[spriteInd] == 1)
			{
				partRends[6].sprite = Resources.Load<Sprite>(staticSpritePrefix + spriteInd);
				spriteInd++;
			}
			else if (listsPerSprite[spriteInd] == 2)
			{
				if (pairCounter == 0)
				{
					partRends[6].sprite = Resources.Load<Sprite>(staticSpritePrefix + spriteInd);
					pairCounter++;
				}
				else if (pairCounter == 1)
				{
					partRends[6].sprite = Resources.Load<Sprite>(staticSpritePrefix + spriteInd);
					spriteInd++;
					pairCounter = 0;
				}
			}
		}
	}

	/// <summary>
	/// Appends, so each list must be newly empty. Part i comes from child 1 + i of the position;
	/// child 0 is the head.
	/// </summary>
	public virtual void ListAllBodyRends(int _posInd)
	{
		Transform bikerPos = GameObject.Find("BikerPos" + _posInd).transform;
		SpriteRenderer spriteRenderer = null;
		for (int i = 0; i < listOfListRendBody.Count; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				spriteRenderer = (SpriteRenderer) bikerPos.GetChild(1 + i).transform.GetChild(j).GetComponent(typeof(SpriteRenderer));
				listOfListRendBody[i].Add(spriteRenderer);
			}
		}
	}

	public virtual void LoadShadowSpritesForBodyRends(int chosenBodyInd)
	{
		string shadowSpritePrefix = "Bodies/Body" + chosenBodyInd + "/" + "Shadow-";
		// Uses the same list-to-sprite pattern as the static sprites but fills piece 5: the body
		// gets "Shadow-0", the arms "Shadow-1" and so on up to the shoes with "Shadow-4".
		List<int> listsPerSprite = new List<int>(new int[]{ 1, 2, 2, 2, 2 });
		int spriteInd = 0;
		int pairCounter = 0;
		foreach (List<SpriteRenderer> partRends in listOfListRendBody)
		{
			if (listsPerSprite[spriteInd] == 1)
			{
				partRends[5].sprite = Resources.Load<Sprite>(shadowSpritePrefix + spriteInd);
				spriteInd++;
			}
			else if (listsPerSprite[spriteInd] == 2)
			{
				if (pairCounter == 0)
				{
					partRends[5].sprite = Resources.Load<Sprite>(shadowSpritePrefix + spriteInd);
					pairCounter++;
				}
				else if (pairCounter == 1)
				{
					partRends[5].sprite = Resources.Load<Sprite>(shadowSpritePrefix + spriteInd);
					spriteInd++;
					pairCounter = 0;
				}
			}
		}
	}

	/// <summary>
	/// Group g takes the g-th current RGB triple with alpha 1, so there must be a triple for each
	/// group.
	/// </summary>
	public virtual void ApplyColorValuesForGroupsOfBodyRends()
	{
		int groupInd = 0;
		foreach (List<SpriteRenderer> groupRends in listGroupsOfBodyRends)
		{
			foreach (SpriteRenderer spriteRenderer in groupRends)
			{
				spriteRenderer.color = new Color(listCurrentColorValueArraysBodyGroups[groupInd][0], listCurrentColorValueArraysBodyGroups[groupInd][1], listCurrentColorValueArraysBodyGroups[groupInd][2], 1f);
			}
			groupInd++;
		}
	}

	/// <summary>
	/// For each group it loads every sprite under "Bodies/Body{n}/Group{g}" and hands them out by
	/// the group's counts. Body 0 group 1 has counts {2,1,2,2}: both arms get sprite 0, body piece
	/// 1 gets sprite 1, the legs sprite 2 and the shoes sprite 3.
	/// </summary>
	public virtual void LoadSpritesToGroupsOfBodyRends(int chosenBodyInd)
	{
		int groupInd = 0;
		UnityEngine.Object[] loadedSprites;
		List<Sprite> groupSprites;
		UnityEngine.Object loadedSprite;
		List<int> rendCounters;
		int i;
		int pairCounter;
		foreach (List<SpriteRenderer> groupRends in listGroupsOfBodyRends)
		{
			// Sprite i is taken from the array in the order LoadAll returns it, so a folder with
			// fewer sprites than counts makes the index go out of range.
			loadedSprites = Resources.LoadAll("Bodies/Body" + chosenBodyInd + "/Group" + groupInd, typeof(Sprite));
			groupSprites = new List<Sprite>();
			for (int j = 0; j < loadedSprites.Length; j++)
			{
				loadedSprite = loadedSprites[j];
				groupSprites.Add((Sprite) loadedSprite);
			}
			rendCounters = listCurrentBodyRendCounters[groupInd];
			i = 0;
			pairCounter = 0;
			foreach (SpriteRenderer spriteRenderer in groupRends)
			{
				// i indexes both the counts and the sprites. It advances after a 1, or after the
				// second renderer of a 2.
				if (rendCounters[i] == 1)
				{
					spriteRenderer.sprite = groupSprites[i];
					i++;
				}
				else if (rendCounters[i] == 2)
				{
					if (pairCounter == 0)
					{
						spriteRenderer.sprite = groupSprites[i];
						pairCounter++;
					}
					else if (pairCounter == 1)
					{
						spriteRenderer.sprite = groupSprites[i];
						i++;
						pairCounter = 0;
					}
				}
			}
			groupInd++;
		}
		// For chosenCarInd 9 to 14, 18 to 20 or 26, each body from 1 to 4 swaps in "b" sprites
		// after the group loop, overwriting what it set. Group entries 0/2 (bodies 1, 2 and 4) and
		// 0/0 (body 3) all point at body piece 0.
		if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
		{
			if (chosenBodyInd == 1)
			{
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load("Bodies/Body" + chosenBodyInd + "/Extras/" + "Body1-0b", typeof(Sprite));
				return;
			}
		}
		if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
		{
			if (chosenBodyInd == 2)
			{
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load("Bodies/Body" + chosenBodyInd + "/Extras/" + "Body2-0b", typeof(Sprite));
				listGroupsOfBodyRends[1][0].sprite = (Sprite) Resources.Load("Bodies/Body" + chosenBodyInd + "/Extras/" + "Body2-1b", typeof(Sprite));
				return;
			}
		}
		if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
		{
			if (chosenBodyInd == 3)
			{
				listGroupsOfBodyRends[0][0].sprite = (Sprite) Resources.Load("Bodies/Body" + chosenBodyInd + "/Extras/" + "Body3-0b", typeof(Sprite));
				return;
			}
		}
		if (chosenCarInd == 9 || chosenCarInd == 10 || chosenCarInd == 11 || chosenCarInd == 12 || chosenCarInd == 13 || chosenCarInd == 14 || chosenCarInd == 18 || chosenCarInd == 19 || chosenCarInd == 20 || chosenCarInd == 26)
		{
			if (chosenBodyInd == 4)
			{
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load("Bodies/Body" + chosenBodyInd + "/Extras/" + "Body4-0b", typeof(Sprite));
			}
		}
	}

	/// <summary>
	/// Adds nroGroupsOfBodyRends empty groups, so that count must be set and the outer list newly
	/// created first.
	/// </summary>
	public virtual void InitListGroupsOfBodyRends()
	{
		for (int i = 0; i < nroGroupsOfBodyRends; i++)
		{
			listGroupsOfBodyRends.Add(new List<SpriteRenderer>());
		}
	}

	/// <summary>
	/// Assigns renderers to color groups per body index and records how many renderers share each
	/// group sprite. An index outside 0 to 4 leaves no groups and no counters.
	/// </summary>
	public virtual void InitGroupsOfBodyRends(int chosenBodyInd)
	{
		listGroupsOfBodyRends = new List<List<SpriteRenderer>>();
		switch (chosenBodyInd)
		{
		case 0:
		{
			nroGroupsOfBodyRends = 3;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[0].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[0].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[0].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[0].Add(listRendShoe2[0]);
			listGroupsOfBodyRends[1].Add(listRendArm1[0]);
			listGroupsOfBodyRends[1].Add(listRendArm2[0]);
			listGroupsOfBodyRends[1].Add(listRendBody[1]);
			listGroupsOfBodyRends[1].Add(listRendLeg1[1]);
			listGroupsOfBodyRends[1].Add(listRendLeg2[1]);
			listGroupsOfBodyRends[1].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[1].Add(listRendShoe2[1]);
			listGroupsOfBodyRends[2].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[2].Add(listRendForeArm2[0]);
			// Body 0 group 0: the body gets sprite 0, the legs sprite 1 and the shoes sprite 2 (1
			// + 2 + 2 = 5 renderers).
			listCurrentBodyRendCounters = new List<List<int>>(new List<int>[]{ new List<int>(new int[]{ 1, 2, 2 }), new List<int>(new int[]{ 2, 1, 2, 2 }), new List<int>(new int[]{ 2 }) });
			break;
		}
		case 1:
		{
			nroGroupsOfBodyRends = 6;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendArm1[0]);
			listGroupsOfBodyRends[0].Add(listRendArm2[0]);
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[1].Add(listRendArm1[1]);
			listGroupsOfBodyRends[1].Add(listRendArm2[1]);
			listGroupsOfBodyRends[2].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[2].Add(listRendForeArm2[0]);
			listGroupsOfBodyRends[3].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[3].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[3].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[3].Add(listRendShoe2[0]);
			listGroupsOfBodyRends[4].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[4].Add(listRendShoe2[1]);
			listGroupsOfBodyRends[5].Add(listRendShoe1[2]);
			listGroupsOfBodyRends[5].Add(listRendShoe2[2]);
			listCurrentBodyRendCounters = new List<List<int>>(new List<int>[]{ new List<int>(new int[]{ 2, 1 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2, 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }) });
			break;
		}
		case 2:
		{
			nroGroupsOfBodyRends = 6;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendArm1[0]);
			listGroupsOfBodyRends[0].Add(listRendArm2[0]);
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[0].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[0].Add(listRendForeArm2[0]);
			listGroupsOfBodyRends[1].Add(listRendBody[1]);
			listGroupsOfBodyRends[2].Add(listRendForeArm1[1]);
			listGroupsOfBodyRends[2].Add(listRendForeArm2[1]);
			listGroupsOfBodyRends[3].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[3].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[3].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[3].Add(listRendShoe2[0]);
			listGroupsOfBodyRends[4].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[4].Add(listRendShoe2[1]);
			listGroupsOfBodyRends[5].Add(listRendShoe1[2]);
			listGroupsOfBodyRends[5].Add(listRendShoe2[2]);
			listCurrentBodyRendCounters = new List<List<int>>(new List<int>[]{ new List<int>(new int[]{ 2, 1, 2 }), new List<int>(new int[]{ 1 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2, 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }) });
			break;
		}
		case 3:
		{
			nroGroupsOfBodyRends = 8;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[1].Add(listRendBody[1]);
			listGroupsOfBodyRends[2].Add(listRendBody[2]);
			listGroupsOfBodyRends[3].Add(listRendArm1[0]);
			listGroupsOfBodyRends[3].Add(listRendArm2[0]);
			listGroupsOfBodyRends[4].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[4].Add(listRendForeArm2[0]);
			listGroupsOfBodyRends[5].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[5].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[5].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[5].Add(listRendShoe2[0]);
			listGroupsOfBodyRends[6].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[6].Add(listRendShoe2[1]);
			listGroupsOfBodyRends[7].Add(listRendShoe1[2]);
			listGroupsOfBodyRends[7].Add(listRendShoe2[2]);
			listCurrentBodyRendCounters = new List<List<int>>(new List<int>[]{ new List<int>(new int[]{ 1 }), new List<int>(new int[]{ 1 }), new List<int>(new int[]{ 1 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2, 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }) });
			break;
		}
		case 4:
		{
			nroGroupsOfBodyRends = 5;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendArm1[0]);
			listGroupsOfBodyRends[0].Add(listRendArm2[0]);
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[0].Add(listRendBody[1]);
			listGroupsOfBodyRends[1].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[1].Add(listRendForeArm2[0]);
			listGroupsOfBodyRends[2].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[2].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[2].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[2].Add(listRendShoe2[0]);
			listGroupsOfBodyRends[3].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[3].Add(listRendShoe2[1]);
			listGroupsOfBodyRends[4].Add(listRendShoe1[2]);
			listGroupsOfBodyRends[4].Add(listRendShoe2[2]);
			listCurrentBodyRendCounters = new List<List<int>>(new List<int>[]{ new List<int>(new int[]{ 2, 1, 1 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2, 2 }), new List<int>(new int[]{ 2 }), new List<int>(new int[]{ 2 }) });
			break;
		}
		}
	}

	/// <summary>
	/// Defaults per color group, in group order. The count must match nroGroupsOfBodyRends for the
	/// same body.
	/// </summary>
	public virtual void UpdateListDftColorValuesBody(int chosenBodyInd)
	{
		listDftColorValueArraysBodyGroups = new List<float[]>();
		switch (chosenBodyInd)
		{
		case 0:
		{
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.14f, 0.478f, 0.717f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.975f, 0.975f, 0.975f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.14f, 0.478f, 0.717f });
			break;
		}
		case 1:
		{
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.9f, 0.29f, 0.23f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.925f, 0.925f, 0.3f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.57f, 0.37f, 0.155f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.7f, 0.7f, 0.7f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.27f, 0.27f, 0.27f });
			break;
		}
		case 2:
		{
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.46f, 0.58f, 0.16f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.925f, 0.275f, 0.16f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.415f, 0.545f, 0.74f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.7f, 0.7f, 0.7f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.38f, 0.29f, 0.24f });
			break;
		}
		case 3:
		{
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.46f, 0.58f, 0.16f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.925f, 0.275f, 0.16f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.9f, 0.9f, 0.9f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.415f, 0.545f, 0.74f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.7f, 0.7f, 0.7f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.48f, 0.36f, 0.26f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.48f, 0.36f, 0.26f });
			break;
		}
		case 4:
		{
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.9f, 0.9f, 0.9f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.815f, 0.585f, 0.585f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.765f, 0.485f, 0.627f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.37f, 0.437f, 0.83f });
			listDftColorValueArraysBodyGroups.Add(new float[]{ 0.5f, 0.37f, 0.25f });
			break;
		}
		}
	}

	/// <summary>
	/// For body 4, group 0 entry 3 is listRendBody[1]. It gets a hinged Rigidbody tied to its
	/// parent's Rigidbody and a child shadow sprite.
	/// </summary>
	public virtual void ExtraSettingsForGirl(int _chosenHeadInd, int _chosenBodyInd)
	{
		if (_chosenBodyInd == 4)
		{
			// Skips adding a second Rigidbody when the piece already has one.
			if (!listGroupsOfBodyRends[0][3].gameObject.rigidbody)
			{
				Rigidbody rigidbody = (Rigidbody) listGroupsOfBodyRends[0][3].gameObject.AddComponent(typeof(Rigidbody));
				Rigidbody connectedBody = (Rigidbody) listGroupsOfBodyRends[0][3].gameObject.transform.parent.gameObject.GetComponent(typeof(Rigidbody));
				HingeJoint hingeJoint = (HingeJoint) rigidbody.gameObject.AddComponent(typeof(HingeJoint));
				rigidbody.mass = girlExtraMass;
				rigidbody.drag = 0;
				rigidbody.angularDrag = 0;
				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				hingeJoint.connectedBody = connectedBody;
				hingeJoint.anchor = new Vector3(0.18f, 0.32f, 0);
				hingeJoint.connectedAnchor = new Vector3(0.18f, 0.32f, 0);
			}
			// A child at zero local offset and identity rotation follows the piece as it swings.
			GameObject shadow = new GameObject("ShadowBikerGirl");
			shadow.transform.SetParent(listGroupsOfBodyRends[0][3].transform);
			shadow.transform.localPosition = new Vector3(0, 0, 0);
			shadow.transform.localRotation = Quaternion.identity;
			SpriteRenderer spriteRenderer = (SpriteRenderer) shadow.AddComponent(typeof(SpriteRenderer));
			spriteRenderer.sprite = Resources.Load<Sprite>("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
			// This lowers the piece itself, not the new shadow. Body list entry 1 is 29 in both
			// tables, so it becomes 28, the same value InitRagdollColors sets.
			listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3].sortingOrder - 1;
		}
	}

	/// <summary>
	/// Hides one position's head and body renderers. The index must exist in both per-position
	/// lists, so bicycles accept only 0.
	/// </summary>
	public virtual void DisableBikerPosRend(int bikePosInd)
	{
		foreach (SpriteRenderer spriteRenderer in listOfListRendHead[bikePosInd])
		{
			spriteRenderer.gameObject.SetActive(false);
		}
		foreach (List<SpriteRenderer> partRends in listOfListOfListRendBodyAllBikerPos[bikePosInd])
		{
			foreach (SpriteRenderer spriteRenderer in partRends)
			{
				spriteRenderer.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows one position's renderers again. Sprites and colors set during init are kept, so
	/// nothing is reloaded.
	/// </summary>
	public virtual void EnableBikerPosRend(int bikePosInd)
	{
		foreach (SpriteRenderer spriteRenderer in listOfListRendHead[bikePosInd])
		{
			spriteRenderer.gameObject.SetActive(true);
		}
		foreach (List<SpriteRenderer> partRends in listOfListOfListRendBodyAllBikerPos[bikePosInd])
		{
			foreach (SpriteRenderer spriteRenderer in partRends)
			{
				spriteRenderer.gameObject.SetActive(true);
			}
		}
	}
}
