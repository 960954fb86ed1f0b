/*
 * Sets up and edits a rider's look. It puts head and body sprites on a fixed hierarchy of
 * SpriteRenderers under the scene object BikerPos0, tints them from colors saved in PlayerPrefs or
 * from per-variant defaults, and lets a menu recolor, reset, save and highlight parts.
 * InitBikerColors must run first, head before body, because InitHeadColors finds the rider and
 * fills the head renderer list that later updates reuse; UpdateHeadColors and UpdateBodyColors
 * then swap variants on those same renderers. Body renderers sit in nine part lists of seven each:
 * slot 5 holds a shadow sprite, slot 6 a static sprite, and some of slots 0 to 4 are gathered per
 * body variant into color groups. A group's index also picks its default color, its PlayerPrefs
 * keys and its sprite folder. Recoloring only touches renderer colors, the save methods read those
 * colors back, and ScaleToBig with Update briefly enlarges a chosen part.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The methods pass almost nothing to each other and work on these shared lists instead, so which
/// tables are current depends on the last Init or Update call.
/// </summary>
[System.Serializable]
public class BikerColorMenuScript : MonoBehaviour {
	
	//Head things
	public int maxVariationsHead = 0;
	/// <summary>
	/// Number of head renderers, children 0 to 6 of the rider's first child; each head
	/// sorting-order table has this many entries.
	/// </summary>
	public int maxRendHead = 0;
	/// <summary>
	/// How many head renderers take a color, set per head variant, e.g. 4 for head 0 and 3 for head
	/// 3; renderers from this index up get sprites but are never tinted or saved.
	/// </summary>
	public int nroEnabledRendHead = 0;
	public List<SpriteRenderer> listRendHead;
	/// <summary>
	/// One RGB triple in 0..1 per colorable head renderer, in renderer order; Dft holds the
	/// defaults and Ex1 an alternative preset.
	/// </summary>
	public List<float[]> listDftColorValueArraysHead;
	public List<float[]> listEx1ColorValueArraysHead;
	/// <summary>
	/// Colors read from PlayerPrefs at load time; ChangeColor does not update this list.
	/// </summary>
	public List<float[]> listCurrentColorValueArraysHead;
	
	//Body things
	public int maxVariationsBody = 0;
	public int maxRendBody = 0;
	/// <summary>
	/// Number of color groups for the chosen body, 3 to 8; it bounds the PlayerPrefs read and write
	/// loops.
	/// </summary>
	public int nroGroupsOfBodyRends = 0;
	/// <summary>
	/// The nine part lists in a fixed order: Body, Arm1, Arm2, ForeArm1, ForeArm2, Leg1, Leg2,
	/// Shoe1, Shoe2. List i is filled from rider child 1 + i, and the shadow, static and
	/// sorting-order tables all walk this order.
	/// </summary>
	public List<List<SpriteRenderer> > listOfListRendBody;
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
	/// Color groups: each inner list holds renderers that share one color and take their sprites
	/// from one folder, GroupK.
	/// </summary>
	public List<List<SpriteRenderer> > listGroupsOfBodyRends;
	/// <summary>
	/// For each group, how many consecutive renderers take the same sprite (1 or 2); a group's
	/// values add up to its renderer count.
	/// </summary>
	public List<List<int> > listCurrentBodyRendCounters;
	/// <summary>
	/// One RGB triple per body color group, in group order, for defaults, the Ex1 preset and the
	/// loaded current colors.
	/// </summary>
	public List<float[]> listDftColorValueArraysBodyGroups;
	public List<float[]> listEx1ColorValueArraysBodyGroups;
	public List<float[]> listCurrentColorValueArraysBodyGroups;
	
	/// <summary>
	/// Last RGB passed to ChangeColor; -1 lies outside the 0..1 range, so the first call always
	/// applies.
	/// </summary>
	private float prevCompValueRed = -1f;
	private float prevCompValueGreen = -1f;
	private float prevCompValueBlue = -1f;
	/// <summary>
	/// Values of the main-part index: 0 selects the head renderers, 1 the body color groups.
	/// </summary>
	private int _HEAD = 0;
	private int _BODY = 1;
	
	/// <summary>
	/// Rider root found in InitHeadColors; child 0 holds the head renderers, children 1 to 9 the
	/// body part lists.
	/// </summary>
	private Transform biker;
	/// <summary>
	/// Extra shadow object placed under body 4's swinging arm in the two menu scenes; destroyed
	/// when another body is chosen.
	/// </summary>
	public GameObject ShadowBikerGirl;
	
	/// <summary>
	/// Current enlarged size and the amount ScaleToNormal subtracts per call, both set by
	/// ScaleToBig.
	/// </summary>
	public float scale;
	public float speed;
	
	/// <summary>
	/// Per-renderer sorting orders for the chosen head, 7 entries, rebuilt by
	/// UpdateListDftColorValuesHead.
	/// </summary>
	public List<int> listSortingOrdersForRendHead;
	public List<int> listSortingOrdersForRendBody;
	/// <summary>
	/// Sorting orders of the enlarged body group, saved before the +100 raise, in group order, so
	/// ScaleToNormal can restore them.
	/// </summary>
	public List<int> listCurrentBikerRendBodyGroupSortingOrders;
	
	/// <summary>
	/// Which part ScaleToBig enlarged last; Update passes these back to ScaleToNormal.
	/// </summary>
	public int currentMainPartInd;
	public int currentHeadPartInd;
	public int currentBodyPartInd;
	/// <summary>
	/// True from ScaleToBig until ScaleToNormal restores the sorting orders; while it is set,
	/// Update shrinks the part each frame.
	/// </summary>
	public bool scaledToBig = false;
	
	/// <summary>
	/// Sets the fixed counts before any Init call; the head loops rely on maxRendHead being 7.
	/// </summary>
	public virtual void Awake () {
		maxRendHead = 7;
		maxRendBody = 7;
		maxVariationsHead = 5;
		maxVariationsBody = 5;
	}
	
	public virtual void Start () {
		
	}
	
	/// <summary>
	/// Head first: InitHeadColors sets biker, which ListAllBodyRends inside InitBodyColors needs.
	/// </summary>
	public virtual void InitBikerColors (int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd) {
		InitHeadColors (_chosenHeadInd, _chosenBodyInd);
		InitBodyColors (_chosenCarInd, _chosenHeadInd, _chosenBodyInd);
	}
	
	public virtual void InitHeadColors (int _chosenHeadInd, int _chosenBodyInd) {
		// Needs an active object named BikerPos0 in the scene; GameObject.Find returns null when
		// none is found.
		biker = GameObject.Find ("BikerPos0").transform;
		listRendHead = new List<SpriteRenderer>();
		listCurrentColorValueArraysHead = new List<float[]>();
		// Fills the default tables and nroEnabledRendHead, which the loops below use as bounds and
		// fallbacks.
		UpdateListDftColorValuesHead(_chosenHeadInd);
		string _spriteFileNameHead = null;
		// Head 3 on body 4 takes its sprites from a Girl subfolder, e.g. Heads/Head3/Girl/Head3-0
		// to -6, which is why head sprites depend on the body index.
		if (_chosenHeadInd == 3 && _chosenBodyInd == 4) {
			_spriteFileNameHead = "Heads/Head" + _chosenHeadInd + "/Girl/Head" + _chosenHeadInd + "-";
		} else {
			_spriteFileNameHead = "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";
		}
		SpriteRenderer _spriteRenderer = null;
		// Every one of the seven renderers is given the sprite named by its index; Resources.Load
		// returns null for a missing file, leaving that renderer empty.
		for (int i = 0 ; i < maxRendHead ; i++) {
			_spriteRenderer =  (SpriteRenderer) (
				biker.GetChild(0).transform.GetChild(i).GetComponent(typeof(SpriteRenderer)));
			_spriteRenderer.sprite = Resources.Load <Sprite> (_spriteFileNameHead + i);
			listRendHead.Add (_spriteRenderer);
		}
		// Keys are per head variant and renderer, e.g. HeadInd1HeadPartInd2ColorComp:r; when a key
		// is absent the default component is used, so a head never edited shows its defaults.
		for (int i = 0 ; i < nroEnabledRendHead ; i++) {
			listCurrentColorValueArraysHead.Add(new float[] {
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", listDftColorValueArraysHead[i][0]),
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", listDftColorValueArraysHead[i][1]),
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", listDftColorValueArraysHead[i][2])
				});
		}
		for (int i = 0 ; i < nroEnabledRendHead ; i++) {
			listRendHead[i].color = new Color(
				listCurrentColorValueArraysHead[i][0], 
				listCurrentColorValueArraysHead[i][1], 
				listCurrentColorValueArraysHead[i][2], 
				1f);
		}
		// Runs last because UpdateListDftColorValuesHead has just replaced the order table.
		UpdateListSortingOrdersForRendsHead();
	}
	
	/// <summary>
	/// Copies the table onto the renderers by position, so the table must not be longer than
	/// listRendHead.
	/// </summary>
	public virtual void UpdateListSortingOrdersForRendsHead () {
		for (int i = 0 ; i < listSortingOrdersForRendHead.Count ; i++) {
			listRendHead[i].sortingOrder = listSortingOrdersForRendHead[i];	
		}
	}
	
	/// <summary>
	/// Rebuilds the head tables for variants 0 to 4. Dft and Ex1 get nroEnabledRendHead triples
	/// each; the sorting table puts renderer 5 at order 10, behind the others, and renderer 6 on
	/// top.
	/// </summary>
	public virtual void UpdateListDftColorValuesHead (int _chosenHeadInd) {
		listDftColorValueArraysHead = new List<float[]>();
		listEx1ColorValueArraysHead = new List<float[]>();
		listSortingOrdersForRendHead = new List<int>();
		switch (_chosenHeadInd) {
		case 0:
			nroEnabledRendHead = 4;
			listDftColorValueArraysHead.Add( new float[] {0.14f, 0.478f, 0.717f} ); //Helmet
			listDftColorValueArraysHead.Add( new float[] {0.975f, 0.975f, 0.975f} ); //LensFront
			listDftColorValueArraysHead.Add( new float[] {0.14f, 0.478f, 0.717f} ); //LensSide
			listDftColorValueArraysHead.Add( new float[] {0.517f, 0.564f, 0.419f} ); //Face
			listEx1ColorValueArraysHead.Add( new float[] {0.95f, 0.5f, 0f} ); //Helmet
			listEx1ColorValueArraysHead.Add( new float[] {0.975f, 0.975f, 0.975f} ); //LensFront
			listEx1ColorValueArraysHead.Add( new float[] {0.95f, 0.5f, 0f} ); //LensSide
			listEx1ColorValueArraysHead.Add( new float[] {0.3f, 0.63f, 0.36f} ); //Face
			listSortingOrdersForRendHead = new List<int>(new int[]{21, 21, 21, 21, 21, 10, 22});
			break;
			
		case 1:
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add( new float[] {0.773f, 0.945f, 0.875f} ); //Helmet
			listDftColorValueArraysHead.Add( new float[] {0.68f, 0.7f, 0.2f} ); //Outer Helmet
			listDftColorValueArraysHead.Add( new float[] {0.9f, 0.95f, 0.95f} ); //LensFront
			listDftColorValueArraysHead.Add( new float[] {0.9f, 0.7f, 0.3f} ); //LensSide
			listDftColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face
			listEx1ColorValueArraysHead.Add( new float[] {0.67f, 0.478f, 0.717f} ); //Helmet
			listEx1ColorValueArraysHead.Add( new float[] {0.975f, 0.975f, 0.975f} ); //Outer Helmet
			listEx1ColorValueArraysHead.Add( new float[] {0.04f, 0.478f, 0.717f} ); //LensFront
			listEx1ColorValueArraysHead.Add( new float[] {0.975f, 0.975f, 0.975f} ); //LensSide
			listEx1ColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face
			listSortingOrdersForRendHead = new List<int>(new int[]{21, 21, 21, 21, 21, 10, 22});
			break;
			
		case 2:
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add( new float[] {1f, 1f, 1f} ); //Cap
			listDftColorValueArraysHead.Add( new float[] {0.93f, 0.46f, 0.46f} ); //Hat
			listDftColorValueArraysHead.Add( new float[] {0.195f, 0.56f, 0.775f} ); //Hair
			listDftColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face
			listDftColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face-extra
			listEx1ColorValueArraysHead.Add( new float[] {1f, 1f, 1f} ); //Cap 
			listEx1ColorValueArraysHead.Add( new float[] {0.93f, 0.53f, 0.115f} ); //Hat
			listEx1ColorValueArraysHead.Add( new float[] {0.23f, 0.815f, 0.24f} ); //Hair
			listEx1ColorValueArraysHead.Add( new float[] {0.5f, 0.5f, 0.5f} ); //Face 
			listEx1ColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face-extra
			// Heads 2 and 4 also raise renderer 3 to 22 and renderer 6 to 23.
			listSortingOrdersForRendHead = new List<int>(new int[]{21, 21, 21, 22, 21, 10, 23});
			break;
		
		case 3:
			nroEnabledRendHead = 3;
			listDftColorValueArraysHead.Add (new float[] {0.225f, 0.2f, 0.2f}); //Hair
			listDftColorValueArraysHead.Add( new float[] {0.915f, 0.915f, 0.915f} ); //Helmet
			listDftColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face
			listEx1ColorValueArraysHead.Add( new float[] {0.8f, 0.4f, 0.8f} ); //Hair
			listEx1ColorValueArraysHead.Add( new float[] {0.915f, 0.915f, 0.915f} ); //Helmet
			listEx1ColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face
			listSortingOrdersForRendHead = new List<int>(new int[]{21, 21, 21, 21, 21, 10, 22});
			break;
		
		case 4:
			nroEnabledRendHead = 5;
			listDftColorValueArraysHead.Add( new float[] {1f, 1f, 1f} ); //Cap
			listDftColorValueArraysHead.Add( new float[] {0.735f, 0.125f, 0f} ); //Mask
			listDftColorValueArraysHead.Add( new float[] {0.15f, 0.15f, 0.15f} ); //Hair
			listDftColorValueArraysHead.Add( new float[] {0.6f, 0.6f, 0.6f} ); //Face
			listDftColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face-extra
			listEx1ColorValueArraysHead.Add( new float[] {0.95f, 0.95f, 0.4f} ); //Cap 
			listEx1ColorValueArraysHead.Add( new float[] {0.1f, 0.1f, 0.1f} ); //Mask
			listEx1ColorValueArraysHead.Add( new float[] {0.1f, 0.1f, 0.1f} ); //Hair
			listEx1ColorValueArraysHead.Add( new float[] {0.6f, 0.6f, 0.6f} ); //Face
			listEx1ColorValueArraysHead.Add( new float[] {0.815f, 0.585f, 0.585f} ); //Face-extra
			listSortingOrdersForRendHead = new List<int>(new int[]{21, 21, 21, 22, 21, 10, 23});
			break;
		}
	}
	
	/// <summary>
	/// Swaps the head variant on the existing listRendHead without fetching renderers again, so
	/// InitHeadColors must have run before.
	/// </summary>
	public virtual void UpdateHeadColors (int _chosenHeadInd, int _chosenBodyInd) {
		listCurrentColorValueArraysHead = new List<float[]>();
		UpdateListDftColorValuesHead(_chosenHeadInd);
		NullifyAllHeadRends();
		string _spriteFileNameHead = null;
		if (_chosenHeadInd == 3 && _chosenBodyInd == 4) {
			_spriteFileNameHead = "Heads/Head" + _chosenHeadInd + "/Girl/Head" + _chosenHeadInd + "-";
		} else {
			_spriteFileNameHead = "Heads/Head" + _chosenHeadInd + "/Head" + _chosenHeadInd + "-";
		}
		for (int i = 0 ; i < maxRendHead ; i++) {
			// Same naming as InitHeadColors: path prefix plus renderer index.
			listRendHead[i].sprite = Resources.Load <Sprite> (_spriteFileNameHead + i);
		}
		// Saved colors are read fresh, so edits made with ChangeColor and not yet saved are
		// replaced.
		for (int i = 0 ; i < nroEnabledRendHead ; i++) {
			listCurrentColorValueArraysHead.Add(new float[] {
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", listDftColorValueArraysHead[i][0]),
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", listDftColorValueArraysHead[i][1]),
				PlayerPrefs.GetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", listDftColorValueArraysHead[i][2])
				});
		}
		for (int i = 0 ; i < nroEnabledRendHead ; i++) {
			listRendHead[i].color = new Color(
				listCurrentColorValueArraysHead[i][0], 
				listCurrentColorValueArraysHead[i][1], 
				listCurrentColorValueArraysHead[i][2], 
				1f);
		}
		UpdateListSortingOrdersForRendsHead();
	}
	
	public virtual void NullifyAllHeadRends () {
		foreach (SpriteRenderer _rend in listRendHead) {
			_rend.sprite = null;
		}
	}
	
	/// <summary>
	/// Builds the body from scratch: fresh part lists, renderers fetched from the scene, then
	/// sprites, groups, colors, sorting orders and the extras for body 4.
	/// </summary>
	public virtual void InitBodyColors (int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd) {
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
		// This add order fixes the list indices 0 to 8 that the shadow, static and sorting tables
		// assume.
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
		// Uses biker, set earlier by InitHeadColors.
		ListAllBodyRends();
		// Shadows load first so that ExtraTuningForShadows can override the torso shadow.
		LoadShadowSpritesForBodyRends(_chosenBodyInd);
		ExtraTuningForShadows (_chosenCarInd, _chosenBodyInd);
		LoadStaticSpritesForBodyRends(_chosenBodyInd);
		// Groups and counters must exist before the colorable sprites load and before the color
		// loop, which runs to nroGroupsOfBodyRends.
		InitGroupsOfBodyRends(_chosenBodyInd);
		LoadColorableSpritesToGroupsOfBodyRends(_chosenCarInd, _chosenBodyInd);
		for (int i = 0 ; i < nroGroupsOfBodyRends ; i++) {
			// Key per body variant and group, e.g. BodyInd2BodyGroupInd1ColorComp:b, falling back
			// to that group's default component.
			listCurrentColorValueArraysBodyGroups.Add(new float[] {
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", listDftColorValueArraysBodyGroups[i][0]),
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", listDftColorValueArraysBodyGroups[i][1]),
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", listDftColorValueArraysBodyGroups[i][2])
				});
		}
		ApplyColorValuesForGroupsOfBodyRends();
		SetAllSortingOrdersForBodyRends(_chosenCarInd, _chosenBodyInd);
		// Also reloads the head, because the head's sprite path depends on the body index.
		ExtraSettingsForGirl (_chosenHeadInd, _chosenBodyInd);
	}
	
	/// <summary>
	/// Assigns 63 sorting orders, seven per part list, walking the nine lists in order, so each
	/// list must hold exactly seven renderers. In each row, slots 0 to 4 share one order, slot 5 is
	/// 25 or 5, and slot 6 is one above the row, e.g. Body 29, 25, 30.
	/// </summary>
	public virtual void SetAllSortingOrdersForBodyRends(int _chosenCarInd, int _chosenBodyInd) {
		List<int> _currentSortingOrders;
		//Body 3 sorting orders are different
		if (_chosenBodyInd == 3) {
			_currentSortingOrders = new List<int>(new int[] {29, 29, 29, 29, 29, 25, 30, 
				37, 37, 37, 37, 37, 25, 31,
				9, 9, 9, 9, 9, 5, 10, 
				35, 35, 35, 35, 35, 25, 36,
				7, 7, 7, 7, 7, 5, 8,
				27, 27, 27, 27, 27, 25, 28,
				11, 11, 11, 11, 11, 5, 12,
				33, 33, 33, 33, 33, 25, 34,
				13, 13, 13, 13, 13, 5, 14});
		}	else {
			_currentSortingOrders = new List<int>(new int[] {29, 29, 29, 29, 29, 25, 30, 
				37, 37, 37, 37, 37, 25, 38,
				9, 9, 9, 9, 9, 5, 10, 
				35, 35, 35, 35, 35, 25, 36,
				7, 7, 7, 7, 7, 5, 8,
				27, 27, 27, 27, 27, 25, 28,
				11, 11, 11, 11, 11, 5, 12,
				33, 33, 33, 33, 33, 25, 34,
				13, 13, 13, 13, 13, 5, 14});
		}
		// Running index into the flat table; Arm1's slot 6 is entry 13.
		int _machineCounter = 0;
		foreach (List<SpriteRenderer> _rends in listOfListRendBody) {
			foreach (SpriteRenderer _rend in _rends) {
				_rend.sortingOrder = _currentSortingOrders[_machineCounter];
				_machineCounter++;
			}
		}
	}
	
	/// <summary>
	/// Fills each color group's renderers with sprites from Bodies/BodyN/GroupK, where K is the
	/// group index, then applies car-specific torso variants.
	/// </summary>
	public virtual void LoadColorableSpritesToGroupsOfBodyRends (int _chosenCarInd, int _chosenBodyInd) {
		int _counter = 0;
		foreach (List<SpriteRenderer> _rends in listGroupsOfBodyRends)  {
			// Sprites are used in the order LoadAll returns them; a folder needs at least as many
			// sprites as the group has counter entries.
			Object[] _sprites = Resources.LoadAll("Bodies/Body" + _chosenBodyInd + "/Group" + _counter, typeof(Sprite));
			List<Sprite> _loadedSprites = new List<Sprite>();
			foreach(var _sprite in _sprites) {
				_loadedSprites.Add((Sprite)_sprite);
			}
			// Worked case, body 0 group 1 with counters {2, 1, 2, 2}: Arm1[0] and Arm2[0] take
			// sprite 0, Body[1] sprite 1, Leg1[1] and Leg2[1] sprite 2, Shoe1[1] and Shoe2[1]
			// sprite 3.
			List<int> _currentBodyRendCounters = listCurrentBodyRendCounters[_counter];
			int _machineCounter1 = 0;
			int _pairHalf = 0;
			foreach (SpriteRenderer _rend in listGroupsOfBodyRends[_counter]) {
				// _machineCounter1 is both the counters index and the sprite index.
				// _pairHalf tracks whether the first or the second renderer of a pair is
				// being filled.
				if (_currentBodyRendCounters[_machineCounter1] == 1) {
					_rend.sprite = _loadedSprites[_machineCounter1];
					_machineCounter1++;
				}
				else if (_currentBodyRendCounters[_machineCounter1] == 2) {
					if (_pairHalf == 0) {
						_rend.sprite = _loadedSprites[_machineCounter1];
						_pairHalf++;
					}
					else if (_pairHalf == 1) {
						_rend.sprite = _loadedSprites[_machineCounter1];
						_machineCounter1++;
						_pairHalf = 0;
					}
				}
			}
			_counter++;
		}
		// For these car indices a torso renderer from the Body list gets a 0b variant; body 0 has
		// none. This must follow the loop above, which would otherwise overwrite it.
		switch (_chosenCarInd) {
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 18:
		case 19:
		case 20:
		case 26:
			if (_chosenBodyInd == 1) {
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Body1-0b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 2) {
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Body2-0b", typeof(Sprite));
				// Body 2 also replaces group 1's only renderer, Body[1].
				listGroupsOfBodyRends[1][0].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Body2-1b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 3) {
				listGroupsOfBodyRends[0][0].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Body3-0b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 4) {
				listGroupsOfBodyRends[0][2].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Body4-0b", typeof(Sprite));
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Appends nroGroupsOfBodyRends empty groups; the caller must create the outer list and set the
	/// count first.
	/// </summary>
	public virtual void InitListGroupsOfBodyRends () {
		for (int i = 0 ; i < nroGroupsOfBodyRends ; i++) {
			listGroupsOfBodyRends.Add(new List<SpriteRenderer>());
		}
	}
	
	/// <summary>
	/// Per body variant, sets the group count, assigns renderers to groups and builds the matching
	/// counter lists. Group K pairs with default color K, PlayerPrefs group K and folder GroupK,
	/// and inside a group the renderer order must follow the counters.
	/// </summary>
	public virtual void InitGroupsOfBodyRends (int _chosenBodyInd) {
		listGroupsOfBodyRends = new List<List<SpriteRenderer>>();
		switch (_chosenBodyInd) {
		case 0:
			nroGroupsOfBodyRends = 3;
			InitListGroupsOfBodyRends();
			//Torso, Legs, Shoes mapped
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			listGroupsOfBodyRends[0].Add(listRendLeg1[0]);
			listGroupsOfBodyRends[0].Add(listRendLeg2[0]);
			listGroupsOfBodyRends[0].Add(listRendShoe1[0]);
			listGroupsOfBodyRends[0].Add(listRendShoe2[0]);
			//Torso, Arms mapped
			listGroupsOfBodyRends[1].Add(listRendArm1[0]);
			listGroupsOfBodyRends[1].Add(listRendArm2[0]);
			listGroupsOfBodyRends[1].Add(listRendBody[1]);
			listGroupsOfBodyRends[1].Add(listRendLeg1[1]);
			listGroupsOfBodyRends[1].Add(listRendLeg2[1]);
			listGroupsOfBodyRends[1].Add(listRendShoe1[1]);
			listGroupsOfBodyRends[1].Add(listRendShoe2[1]);
			//ForeArms mapped
			listGroupsOfBodyRends[2].Add(listRendForeArm1[0]);
			listGroupsOfBodyRends[2].Add(listRendForeArm2[0]);
			
			// Each counter list sums to its group's size: 1+2+2 = 5, 2+1+2+2 = 7, 2 = 2.
			listCurrentBodyRendCounters = new List<List<int>>(new[] {
				new List<int>(new int[] { 1, 2, 2}),
				new List<int>(new int[] { 2, 1, 2, 2}),
				new List<int>(new int[] { 2}),
			});
			break;
			
		case 1:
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
			
			listCurrentBodyRendCounters = new List<List<int>>(new[] {
				new List<int>(new int[] { 2, 1}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2, 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
			});
			break;
			
		case 2:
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
			
			listCurrentBodyRendCounters = new List<List<int>>(new[] {
				new List<int>(new int[] { 2, 1, 2}),
				new List<int>(new int[] { 1}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2, 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
			});
			break;
			
		case 3:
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
			
			listCurrentBodyRendCounters = new List<List<int>>(new[] {
				new List<int>(new int[] { 1}),
				new List<int>(new int[] { 1}),
				new List<int>(new int[] { 1}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2, 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
			});
			break;
			
		case 4:
			nroGroupsOfBodyRends = 5;
			InitListGroupsOfBodyRends();
			listGroupsOfBodyRends[0].Add(listRendArm1[0]);
			listGroupsOfBodyRends[0].Add(listRendArm2[0]);
			listGroupsOfBodyRends[0].Add(listRendBody[0]);
			// Body[1] becomes group 0 index 3, the renderer ExtraSettingsForGirl turns into the
			// swinging arm; counters {2, 1, 1} give it a sprite of its own.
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
			
			listCurrentBodyRendCounters = new List<List<int>>(new[] {
				new List<int>(new int[] { 2, 1, 1}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2, 2}),
				new List<int>(new int[] { 2}),
				new List<int>(new int[] { 2}),
			});
			break;
		}
	}
	
	/// <summary>
	/// Default and Ex1 group colors per body variant, one triple per group in group order; the
	/// counts 3, 6, 6, 8 and 5 match nroGroupsOfBodyRends from InitGroupsOfBodyRends.
	/// </summary>
	public virtual void UpdateListDftColorValuesBody (int _chosenBodyInd) {
		listDftColorValueArraysBodyGroups = new List<float[]>();
		listEx1ColorValueArraysBodyGroups = new List<float[]>();
		switch (_chosenBodyInd) {
		case 0:
			listDftColorValueArraysBodyGroups.Add( new float[] {0.14f, 0.478f, 0.717f} ); //Torso 1, Leg 1 & Leg2, Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.975f, 0.975f, 0.975f} ); //Torso 2, Arm 1 & Arm 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.14f, 0.478f, 0.717f} ); //ForeArm1 & ForeArm2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.8f, 0.55f, 0.24f} ); //Torso 1, Leg 1 & Leg2, Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.975f, 0.975f, 0.975f} ); //Torso 2, Arm 1 & Arm 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.8f, 0.55f, 0.24f} ); //ForeArm1 & ForeArm2
			break;
		case 1:			
			listDftColorValueArraysBodyGroups.Add( new float[] {0.975f, 0.975f, 0.975f} ); //Torso, Arm1, Arm2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.25f, 0.25f, 0.25f} ); //Arm1 & 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.335f, 0.535f, 0.735f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.725f, 0.725f, 0.725f} ); //Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.32f, 0.32f, 0.32f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.85f, 0.31f, 0.36f} ); //Torso, Arm1, Arm2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.975f, 0.975f, 0.975f} ); //Arm1 & 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.465f, 0.635f, 0.775f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.2f, 0.2f, 0.2f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.54f, 0.38f, 0.25f} ); //Shoe1 & Shoe2
			break;
		case 2:	
			listDftColorValueArraysBodyGroups.Add( new float[] {0.46f, 0.58f, 0.16f} ); //Torso & Arm1 & Arm2 & ForeArm1 & ForeArm2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.925f, 0.275f, 0.16f} ); //Torso2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & ForeArm2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.415f, 0.545f, 0.74f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.7f, 0.7f, 0.7f} ); //Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.38f, 0.29f, 0.24f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.05f, 0.478f, 0.717f} ); //Torso & Arm1 & Arm2 & ForeArm1 & ForeArm2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.25f, 0.725f, 0.46f} ); //Torso2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & ForeArm2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.9f, 0.375f, 0.4f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.725f, 0.725f, 0.725f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.633f, 0.238f, 0.21f} ); //Shoe1 & Shoe2
			break;
		case 3:	
			listDftColorValueArraysBodyGroups.Add( new float[] {0.26f, 0.56f, 0.85f} ); //Torso 1
			listDftColorValueArraysBodyGroups.Add( new float[] {0.925f, 0.275f, 0.16f} ); //Torso 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.9f, 0.9f, 0.9f} ); //Torso 3
			listDftColorValueArraysBodyGroups.Add( new float[] {0.89f, 0.865f, 0.87f} ); //Arm 1 & Arm 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.52f, 0.33f, 0.19f} ); //Leg 1 & Leg 2 & Shoe 1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.81f, 0.82f, 0.815f} ); //Shoe 1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.18f, 0.18f, 0.18f} ); //Shoe 1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.475f, 0.41f, 0.56f} ); //Torso 1
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.25f, 0.725f, 0.46f} ); //Torso 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.9f, 0.9f, 0.9f} ); //Torso 3
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.86f, 0.86f, 0.63f} ); //Arm 1 & Arm 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.43f, 0.63f, 0.79f} ); //Leg 1 & Leg 2 & Shoe 1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.78f, 0.78f, 0.78f} ); //Shoe 1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.5f, 0.375f, 0.25f} ); //Shoe 1 & Shoe2
			break;
		case 4:	
			listDftColorValueArraysBodyGroups.Add( new float[] {0.9f, 0.9f, 0.9f} ); //Torso, Arm1 & 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.765f, 0.485f, 0.627f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.37f, 0.437f, 0.83f} ); //Shoe1 & Shoe2
			listDftColorValueArraysBodyGroups.Add( new float[] {0.5f, 0.37f, 0.25f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.875f, 0.83f, 0.64f} ); //Torso, Arm1 & 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.815f, 0.585f, 0.585f} ); //ForeArm1 & 2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.415f, 0.545f, 0.74f} ); //Leg1 & Leg2 & Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.825f, 0.825f, 0.825f} ); //Shoe1 & Shoe2
			listEx1ColorValueArraysBodyGroups.Add( new float[] {0.86f, 0.29f, 0.26f} ); //Shoe1 & Shoe2
			break;
		}
	}
	
	/// <summary>
	/// Swaps the body variant on the renderers fetched by InitBodyColors, in the same order of
	/// steps, without fetching and with a clearing step first.
	/// </summary>
	public virtual void UpdateBodyColors (int _chosenCarInd, int _chosenHeadInd, int _chosenBodyInd) {
		listCurrentColorValueArraysBodyGroups = new List<float[]>();
		UpdateListDftColorValuesBody(_chosenBodyInd);
		// Clears all 63 sprites so that renderers the new body does not assign stay empty; e.g.
		// Shoe1[2] is used by body 1 but not by body 0.
		NullifyAllBodyRends();
		LoadShadowSpritesForBodyRends(_chosenBodyInd);
		ExtraTuningForShadows (_chosenCarInd, _chosenBodyInd);
		LoadStaticSpritesForBodyRends(_chosenBodyInd);
		InitGroupsOfBodyRends(_chosenBodyInd);
		LoadColorableSpritesToGroupsOfBodyRends(_chosenCarInd, _chosenBodyInd);
		for (int i = 0 ; i < nroGroupsOfBodyRends ; i++) {
			listCurrentColorValueArraysBodyGroups.Add(new float[] {
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", listDftColorValueArraysBodyGroups[i][0]),
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", listDftColorValueArraysBodyGroups[i][1]),
				PlayerPrefs.GetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", listDftColorValueArraysBodyGroups[i][2])
				});
		}
		ApplyColorValuesForGroupsOfBodyRends();
		SetAllSortingOrdersForBodyRends(_chosenCarInd, _chosenBodyInd);
		ExtraSettingsForGirl (_chosenHeadInd, _chosenBodyInd);
	}
	
	/// <summary>
	/// Reloads the head, which may need its Girl variant, then sets up or undoes body 4's swinging
	/// arm and shadow.
	/// </summary>
	public virtual void ExtraSettingsForGirl (int _chosenHeadInd, int _chosenBodyInd) {
		UpdateHeadColors (_chosenHeadInd, _chosenBodyInd);
		if (_chosenBodyInd == 4) {
			//Add rigidbody for swinging arm
			if (!listGroupsOfBodyRends[0][3].gameObject.rigidbody) {
				Rigidbody _rigidBodySwingingArm = (Rigidbody) 
					listGroupsOfBodyRends[0][3].gameObject.AddComponent(typeof(Rigidbody));
				Rigidbody _rigidBodyArmTorso = (Rigidbody) 
					listGroupsOfBodyRends[0][3].gameObject.transform.parent.gameObject.GetComponent(typeof(Rigidbody));
				HingeJoint _hj1 = (HingeJoint) 
					_rigidBodySwingingArm.gameObject.AddComponent(typeof(HingeJoint));
				_rigidBodySwingingArm.mass = 0.1f;
				_rigidBodySwingingArm.drag = 0f;
				_rigidBodySwingingArm.angularDrag = 0f;
				// Freezing Z position and X and Y rotation keeps the arm in the sprite plane,
				// turning only about Z.
				_rigidBodySwingingArm.constraints = 
					RigidbodyConstraints.FreezePositionZ
						| RigidbodyConstraints.FreezeRotationX 
						| RigidbodyConstraints.FreezeRotationY;
				_hj1.connectedBody = _rigidBodyArmTorso;
				// Anchor and connectedAnchor are each in their own body's local space, placing the
				// pivot at the same local point on arm and parent.
				_hj1.anchor = new Vector3 (0.18f, 0.32f, 0f);
				_hj1.connectedAnchor = new Vector3 (0.18f, 0.32f, 0f);
			}
			// Another body may have held the arm still; it swings again for this one.
			listGroupsOfBodyRends[0][3].gameObject.rigidbody.isKinematic = false;
			//Add shadow to biker girl in customization menu
			if (Application.loadedLevelName == "MenuPaintDriver") {
				if (ShadowBikerGirl == null) {
					// Made only while the field is empty, then parented to the arm at zero offset
					// so it moves and turns with it.
					ShadowBikerGirl = new GameObject("ShadowBikerGirl");
					ShadowBikerGirl.transform.parent = listGroupsOfBodyRends[0][3].transform;
					ShadowBikerGirl.transform.localPosition = new Vector3(0, 0, 0);
					ShadowBikerGirl.transform.localRotation = Quaternion.identity;
					SpriteRenderer _spriteRenderer = (SpriteRenderer) 
						ShadowBikerGirl.AddComponent(typeof(SpriteRenderer));
					_spriteRenderer.sprite = Resources.Load <Sprite> ("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
				}
				// The arm, whose order was just reset, is lowered by one sorting order on every
				// call. The shadow's own SpriteRenderer keeps the default order.
				listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3].sortingOrder - 1;
			}
			//Add shadow to biker girl in selection of bike menu
			else if (Application.loadedLevelName == "MenuSelectBike") {
				// Same shadow setup as in the paint menu, without looking at the field first.
				ShadowBikerGirl = new GameObject("ShadowBikerGirl");
				ShadowBikerGirl.transform.parent = listGroupsOfBodyRends[0][3].transform;
				ShadowBikerGirl.transform.localPosition = new Vector3(0, 0, 0);
				ShadowBikerGirl.transform.localRotation = Quaternion.identity;
				SpriteRenderer _spriteRenderer = (SpriteRenderer) 
					ShadowBikerGirl.AddComponent(typeof(SpriteRenderer));
				_spriteRenderer.sprite = Resources.Load <Sprite> ("Bodies/Body" + _chosenBodyInd + "/Extras/" + "ShadowGirl");
				listGroupsOfBodyRends[0][3].sortingOrder = listGroupsOfBodyRends[0][3].sortingOrder - 1;
			}
		}
		//Destroy the shadow for the biker girl if you select another body
		else {
			if (ShadowBikerGirl != null) {
				Destroy(ShadowBikerGirl);
			}
			// Nor the swinging arm: its renderer is reused by the other bodies, so it is held still.
			if (listRendBody[1].gameObject.rigidbody) {
				listRendBody[1].gameObject.rigidbody.isKinematic = true;
			}
		}
	}
	
	
	/// <summary>
	/// For the listed car indices, replaces the Body list's slot-5 shadow with that body's
	/// Shadow-0b, so it must run after LoadShadowSpritesForBodyRends; body 0 keeps its normal
	/// shadow.
	/// </summary>
	public virtual void ExtraTuningForShadows (int _chosenCarInd, int _chosenBodyInd) {
		switch (_chosenCarInd) {
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 18:
		case 19:
		case 20:
		case 26:
			if (_chosenBodyInd == 1) {
				listOfListRendBody[0][5].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Shadow-0b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 2) {
				listOfListRendBody[0][5].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Shadow-0b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 3) {
				listOfListRendBody[0][5].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Shadow-0b", typeof(Sprite));
			}
			else if (_chosenBodyInd == 4) {
				listOfListRendBody[0][5].sprite = (Sprite) Resources.Load 
					("Bodies/Body" + _chosenBodyInd + "/Extras/Shadow-0b", typeof(Sprite));
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Clears every sprite in the nine part lists, slots 5 and 6 included.
	/// </summary>
	public virtual void NullifyAllBodyRends () {
		foreach (List<SpriteRenderer> _bodyPartRends in listOfListRendBody) {
			foreach (SpriteRenderer _rend in _bodyPartRends) {
				_rend.sprite = null;
			}
		}
	}
	
	/// <summary>
	/// Loads Bodies/BodyN/Shadow-K into slot 5 of each part list. The walk gives Body Shadow-0,
	/// Arm1 and Arm2 Shadow-1, ForeArm1 and 2 Shadow-2, Leg1 and 2 Shadow-3, Shoe1 and 2 Shadow-4:
	/// 1 + 2 × 4 = 9 lists.
	/// </summary>
	public virtual void LoadShadowSpritesForBodyRends (int _chosenBodyInd) {
		//For all body machines 
		string _shadowSpriteFileName = "Bodies/Body" + _chosenBodyInd + "/" + "Shadow-";
		List<int> listPartsPerSprite = new List<int> (new int[] {1, 2, 2, 2, 2});
		int _counter1 = 0;
		int _pairHalf = 0;
		foreach (List<SpriteRenderer> _rends in listOfListRendBody) {
			//If we find ortho-1D machine which wasn't used before
			if (listPartsPerSprite[_counter1] == 1) {
				_rends[5].sprite = Resources.Load <Sprite> (
					_shadowSpriteFileName + _counter1);
				_counter1++;
			}
			//If we find 2D symmetric machine which wasn't used before
			else if (listPartsPerSprite[_counter1] == 2) {
				// The first list of a pair loads the sprite without advancing K; the second loads
				// the same name and then advances.
				if (_pairHalf == 0) {
					_rends[5].sprite = Resources.Load <Sprite> ( 
						_shadowSpriteFileName + _counter1);
					_pairHalf++;
				}
				else if (_pairHalf == 1) {
					_rends[5].sprite = Resources.Load <Sprite> ( 
						_shadowSpriteFileName + _counter1);
					_counter1++;
					_pairHalf = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Same walk as the shadows, loading Static-0 to Static-4 into slot 6.
	/// </summary>
	public virtual void LoadStaticSpritesForBodyRends (int _chosenBodyInd) {
		//For all body machines 
		string _staticSpriteFileName = "Bodies/Body" + _chosenBodyInd + "/" + "Static-";
		List<int> listPartsPerSprite = new List<int> (new int[] {1, 2, 2, 2, 2});
		int _counter1 = 0;
		int _pairHalf = 0;
		foreach (List<SpriteRenderer> _rends in listOfListRendBody) {
			//If we find ortho-1D machine which wasn't used before
			if (listPartsPerSprite[_counter1] == 1) {
				_rends[6].sprite = Resources.Load <Sprite> (
					_staticSpriteFileName + _counter1);
				_counter1++;
			}
			//If we find 2D symmetric machine which wasn't used before
			else if (listPartsPerSprite[_counter1] == 2) {
				if (_pairHalf == 0) {
					_rends[6].sprite = Resources.Load <Sprite> ( 
						_staticSpriteFileName + _counter1);
					_pairHalf++;
				}
				else if (_pairHalf == 1) {
					_rends[6].sprite = Resources.Load <Sprite> ( 
						_staticSpriteFileName + _counter1);
					_counter1++;
					_pairHalf = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Part list i takes the SpriteRenderers of children 0 to 6 of rider child 1 + i, skipping
	/// child 0, the head. It appends, so it is called only after InitBodyColors creates fresh
	/// lists.
	/// </summary>
	public virtual void ListAllBodyRends () {
		SpriteRenderer _spriteRenderer = null;
		for (int i = 0 ; i < listOfListRendBody.Count ; i++) {
			for (int j = 0 ; j < 7 ; j++) {
				_spriteRenderer =  (SpriteRenderer) (
					biker.GetChild(1 + i).transform.GetChild(j).GetComponent(typeof(SpriteRenderer)));
				listOfListRendBody[i].Add(_spriteRenderer);
			}
		}
	}
	
	/// <summary>
	/// Group K gets current color K with alpha 1, so there must be a color triple for each group.
	/// </summary>
	public virtual void ApplyColorValuesForGroupsOfBodyRends () {
		int _counter = 0;
		foreach (List<SpriteRenderer> _rends in listGroupsOfBodyRends) {
			foreach (SpriteRenderer _rend in _rends) {
				_rend.color = new Color(
					listCurrentColorValueArraysBodyGroups[_counter][0], 
					listCurrentColorValueArraysBodyGroups[_counter][1], 
					listCurrentColorValueArraysBodyGroups[_counter][2], 
					1f);
			}
			_counter++;
		}
	}
	
	/// <summary>
	/// Recolors one head renderer (main part 0) or every renderer of one body group (main part 1).
	/// Only the RGB values are compared with the last call, not the part indices, so repeating the
	/// last values for another part changes nothing. Nothing is saved here.
	/// </summary>
	public virtual void ChangeColor(int currentMainPartInd, int currentXPartInd, 
		float compValueRed, float compValueGreen, float compValueBlue) {
		
		if (compValueRed != prevCompValueRed ||
			compValueGreen != prevCompValueGreen ||
			compValueBlue != prevCompValueBlue) {
			
			prevCompValueRed = compValueRed;
			prevCompValueGreen = compValueGreen;
			prevCompValueBlue = compValueBlue;
			
			Color _prevColor = new Color();
			Color _newColor = new Color();
			
			if (currentMainPartInd == _HEAD) {
				_prevColor = listRendHead[currentXPartInd].color;
				_newColor = new Color (compValueRed, compValueGreen, compValueBlue, 1f);
				listRendHead[currentXPartInd].color = _newColor;
			}
			else if (currentMainPartInd == _BODY) {
				// Reads the first renderer's color, since the whole group shares one color.
				_prevColor = listGroupsOfBodyRends[currentXPartInd][0].color;
				_newColor = new Color (compValueRed, compValueGreen, compValueBlue, 1f);
				foreach (SpriteRenderer _rend in listGroupsOfBodyRends[currentXPartInd]) {
					_rend.color = _newColor;
				}
			}
		}
	}
	
	/// <summary>
	/// Resets the renderers to the default tables of the variant loaded last, head renderers by
	/// index and body renderers group by group; nothing is saved.
	/// </summary>
	public virtual void SetColorsToDft (int currentMainPartInd) {
		if (currentMainPartInd == _HEAD) {
			for (int i = 0 ; i < nroEnabledRendHead ; i++) {
				listRendHead[i].color = new Color (listDftColorValueArraysHead[i][0],
					listDftColorValueArraysHead[i][1], listDftColorValueArraysHead[i][2], 1f);
			}
		}
		else if (currentMainPartInd == _BODY) {
			int counter = 0;
			foreach (List<SpriteRenderer> _rends in listGroupsOfBodyRends) {
				foreach (SpriteRenderer _rend in _rends) {
					_rend.color = 
						new Color (
							listDftColorValueArraysBodyGroups[counter][0], 
							listDftColorValueArraysBodyGroups[counter][1], 
							listDftColorValueArraysBodyGroups[counter][2], 1f);
				}
				counter++;
			}
		}
	}
	
	/// <summary>
	/// Same walk as SetColorsToDft, using the Ex1 preset tables.
	/// </summary>
	public virtual void SetColorsToEx1 (int currentMainPartInd) {
		if (currentMainPartInd == _HEAD) {
			for (int i = 0 ; i < nroEnabledRendHead ; i++) {
				listRendHead[i].color = 
					new Color (
						listEx1ColorValueArraysHead[i][0],
						listEx1ColorValueArraysHead[i][1], 
						listEx1ColorValueArraysHead[i][2], 
						1f);
			}
		}
		else if (currentMainPartInd == _BODY) {
			int counter = 0;
			foreach (List<SpriteRenderer> _rends in listGroupsOfBodyRends) {
				foreach (SpriteRenderer _rend in _rends) {
					_rend.color = 
						new Color (
							listEx1ColorValueArraysBodyGroups[counter][0], 
							listEx1ColorValueArraysBodyGroups[counter][1], 
							listEx1ColorValueArraysBodyGroups[counter][2],
							1f);
				}
				counter++;
			}
		}
	}
	
	/// <summary>
	/// Saves each colorable head renderer's current color under the keys InitHeadColors reads, plus
	/// the chosen head index.
	/// </summary>
	public virtual void UpdatePlayerPrefsHead (int _chosenHeadInd) {
		for (int i = 0 ; i < nroEnabledRendHead ; i++) {
			PlayerPrefs.SetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "r", 
				listRendHead[i].color.r);
			PlayerPrefs.SetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "g", 
				listRendHead[i].color.g);
			PlayerPrefs.SetFloat("HeadInd" + _chosenHeadInd + "HeadPartInd" + i + "ColorComp:" + "b", 
				listRendHead[i].color.b);
		}
		PlayerPrefs.SetInt("ChosenHead", _chosenHeadInd);
	}
	
	/// <summary>
	/// Saves one color per group, taken from its first renderer; every body recoloring here sets a
	/// whole group at once.
	/// </summary>
	public virtual void UpdatePlayerPrefsBody (int _chosenBodyInd) {
		for (int i = 0 ; i < nroGroupsOfBodyRends ; i++) {
			PlayerPrefs.SetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "r", 
				listGroupsOfBodyRends[i][0].color.r);
			PlayerPrefs.SetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "g", 
				listGroupsOfBodyRends[i][0].color.g);
			PlayerPrefs.SetFloat("BodyInd" + _chosenBodyInd + "BodyGroupInd" + i + "ColorComp:" + "b", 
				listGroupsOfBodyRends[i][0].color.b);
		}
		PlayerPrefs.SetInt("ChosenBody", _chosenBodyInd);
	}
	
	/// <summary>
	/// This jumps the part to scale 1.5 and raises its sorting order. Update then calls
	/// ScaleToNormal every frame until it is back. At 0.1 per frame, 1.5 to 1.0 takes 5 frames, and
	/// a sixth frame restores the sorting orders.
	/// </summary>
	public virtual void ScaleToBig (int _mainPartInd, int _currentHeadPartInd, int _currentBodyPartInd) {
		// A part still enlarged by the last call is put back first, so that it does not stay big
		// and its raised orders are not saved as its own: one step of the whole size takes it to
		// scale 1, and the next restores its orders.
		if (scaledToBig) {
			speed = scale;
			ScaleToNormal (currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
			ScaleToNormal (currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
		}
		// Every enlargement starts from 1.5 and loses 0.1 per frame.
		scale = 1.5f;
		speed = 0.1f;
		if (_mainPartInd == _HEAD) {
			currentMainPartInd = _HEAD;
			currentHeadPartInd = _currentHeadPartInd;
			scaledToBig = true;
			// The head uses the fixed order 100 and needs no saved copy, because ScaleToNormal
			// restores it from listSortingOrdersForRendHead.
			listRendHead [_currentHeadPartInd].sortingOrder = 100;
			// Two writes: x first, then y with the new x read back; z is kept.
			listRendHead [_currentHeadPartInd].transform.localScale = 
				new Vector3 (scale, 
				listRendHead[_currentHeadPartInd].transform.localScale.y, 
				listRendHead[_currentHeadPartInd].transform.localScale.z);
			listRendHead [_currentHeadPartInd].transform.localScale = 
				new Vector3 (listRendHead[_currentHeadPartInd].transform.localScale.x, 
				scale, 
				listRendHead[_currentHeadPartInd].transform.localScale.z);
		}	
		else if (_mainPartInd == _BODY) {
			currentMainPartInd = _BODY;
			currentBodyPartInd = _currentBodyPartInd;
			scaledToBig = true;
			// Saves this group's orders before raising them, because body orders come from
			// SetAllSortingOrdersForBodyRends and are not kept in a table.
			listCurrentBikerRendBodyGroupSortingOrders = new List<int>();
			foreach (SpriteRenderer _rend in listGroupsOfBodyRends[_currentBodyPartInd]) {
				listCurrentBikerRendBodyGroupSortingOrders.Add(_rend.sortingOrder);
			}
			foreach (SpriteRenderer _rend in listGroupsOfBodyRends[_currentBodyPartInd]) {
				// Adding 100 keeps the group's own layering while it draws above everything else.
				_rend.sortingOrder = _rend.sortingOrder + 100;
				_rend.transform.localScale = 
					new Vector3 (scale, 
					_rend.transform.localScale.y, 
					_rend.transform.localScale.z);
				_rend.transform.localScale = 
					new Vector3 (_rend.transform.localScale.x, 
					scale, 
					_rend.transform.localScale.z);
			}
		}
	}
	
	/// <summary>
	/// One step back to normal size: while x is above 1, x and y each lose speed, clamped to
	/// 1..scale; once x is at 1, the next call restores the sorting orders and clears scaledToBig.
	/// At speed 0.1 the scale runs 1.5, 1.4, and so on down to 1.0, then comes the restore call.
	/// </summary>
	public virtual void ScaleToNormal (int _mainPartInd, int _currentHeadPartInd, int _currentBodyPartInd) {
		if (_mainPartInd == _HEAD) {
			if (listRendHead [_currentHeadPartInd].transform.localScale.x > 1) {
				listRendHead [_currentHeadPartInd].transform.localScale = 
					new Vector3 (Mathf.Clamp (listRendHead [_currentHeadPartInd].transform.localScale.x - speed, 1, scale), 
					Mathf.Clamp (listRendHead [_currentHeadPartInd].transform.localScale.y - speed, 1, scale), 
					listRendHead [_currentHeadPartInd].transform.localScale.z);
			} 
			else if (listRendHead [_currentHeadPartInd].sortingOrder != listSortingOrdersForRendHead[_currentHeadPartInd]) {
				// Resets all seven head renderers from the variant's table, not only the enlarged
				// one.
				int _counter = 0;
				foreach (SpriteRenderer _rend in listRendHead) {
					_rend.sortingOrder = listSortingOrdersForRendHead[_counter];
					_counter++;
				}
				scaledToBig = false;
			}
		} else if (_mainPartInd == _BODY) {
			// Checks only x of the group's first renderer; all members were scaled together.
			if (listGroupsOfBodyRends [_currentBodyPartInd][0].transform.localScale.x > 1) {
				foreach (SpriteRenderer _rend in listGroupsOfBodyRends[_currentBodyPartInd]) {
					_rend.transform.localScale = 
						new Vector3 (Mathf.Clamp (_rend.transform.localScale.x - speed, 1, scale), 
						Mathf.Clamp (_rend.transform.localScale.y - speed, 1, scale), 
						_rend.transform.localScale.z);
				}
			}
			else {
				// Restores the saved orders by position, in the order ScaleToBig saved them.
				int _counter = 0;
				foreach (SpriteRenderer _rend in listGroupsOfBodyRends[_currentBodyPartInd]) {
					_rend.sortingOrder = listCurrentBikerRendBodyGroupSortingOrders[_counter];
					_counter++;
				}
				scaledToBig = false;
			}
		}
	}
	
	/// <summary>
	/// Runs the shrink started by ScaleToBig, one ScaleToNormal step per frame.
	/// </summary>
	public virtual void Update() {
		if (scaledToBig) {
			ScaleToNormal (currentMainPartInd, currentHeadPartInd, currentBodyPartInd);
		}
	}
}
