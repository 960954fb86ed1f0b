/*
 * Builds appearance tables for a biker sprite rig. For each of five head variations and three body
 * variations it stores RGB color triples for a default scheme and an alternate "Ex1" scheme. For
 * the body it also sorts the rig's SpriteRenderers into color groups. Start runs the steps in a
 * fixed order: find BikerPos0, fill the head tables, collect the body part renderers from that
 * object's children, group those renderers per body variation, then fill the body colors. Each
 * per-variation list is indexed by the same variation number, and every method is virtual, so a
 * subclass can override any step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BikerAndPassengerColorBaseScript : MonoBehaviour
{
	/// <summary>
	/// Root of the rig, looked up by name in Start; its children 1 through 9 hold the body parts.
	/// </summary>
	Transform biker;
	public int maxVariationsHead;

	/// <summary>
	/// Scratch value for the variation being built; that variation's color lists hold exactly this
	/// many triples (4, 5, 5, 3, 5 for variations 0 to 4).
	/// </summary>
	int nroEnabledRendHead;
	/// <summary>
	/// One entry per head variation. It is only appended to and never allocated here, so it must
	/// already exist, and each further call of InitDftColorValuesHead adds five more entries.
	/// </summary>
	public List<int> listNroEnabledRendHead;
	
	/// <summary>
	/// Indexed [variation][slot], each element an RGB triple in 0..1; the Ex1 list below has the
	/// same shape and holds the alternate color for the same slot.
	/// </summary>
	public List<List<float[]>> listOfListDftColorValueArraysHead; 
	List<float[]> listDftColorValueArraysHead;
	public List<List<float[]>> listOfListEx1ColorValueArraysHead; 
	List<float[]> listEx1ColorValueArraysHead;
	/// <summary>
	/// Seven sorting orders per head variation, whatever the number of color slots in that
	/// variation.
	/// </summary>
	public List<List<int>> listOfListSortingOrdersForRendHead;
	List<int> listSortingOrdersForRendHead;
	

	public int maxVariationsBody;
	/// <summary>
	/// Number of color groups per body variation: 3, 4 and 3.
	/// </summary>
	public List<int> listOfNroGroupsOfBodyRends;
	int nroGroupsOfBodyRends;
	/// <summary>
	/// Indexed [variation][group][renderer]; within one variation no renderer appears in two
	/// groups.
	/// </summary>
	public List<List<List<SpriteRenderer>>> listOfListGroupsOfBodyRends;
	List<List<SpriteRenderer>> listGroupsOfBodyRends;
	/// <summary>
	/// Indexed [variation][group][run]; InitGroupsOfBodyRends explains how the runs split each
	/// group.
	/// </summary>
	public List<List<List<int>>> listOfListCurrentBodyRendCounters;
	List<List<int>> listCurrentBodyRendCounters;
	
	/// <summary>
	/// Indexed [variation][group]: one RGB triple per group, so each variation has as many triples
	/// as listOfNroGroupsOfBodyRends gives for it.
	/// </summary>
	public List<List<float[]>> listOfListDftColorValueArraysBodyGroups; 
	List<float[]> listDftColorValueArraysBodyGroups;
	public List<List<float[]>> listOfListEx1ColorValueArraysBodyGroups; 
	List<float[]> listEx1ColorValueArraysBodyGroups;
	
	/// <summary>
	/// Nine part lists in child order: body, Arm1, Arm2, ForeArm1, ForeArm2, Leg1, Leg2, Shoe1,
	/// Shoe2; each ends up with seven renderers, one per child of its part.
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
	/// Does nothing here; overrides need no base call.
	/// </summary>
	public virtual void Awake()
	{
		
	}
	
	public virtual void Start()
	{	
		// GameObject.Find returns null when no active object has this name, and reading .transform
		// then throws, so the rig must be present and active before Start.
		biker = GameObject.Find("BikerPos0").transform;
		
		InitDftColorValuesHead();		
		// Renderers must be collected before InitGroupsOfBodyRends, which reads entries such as
		// listRendBody[0]; with these two calls swapped, those lists would still be empty and the
		// indexing would throw.
		InitListOfListRendBody();
		InitGroupsOfBodyRends();
		InitDftColorValuesBody();
	}
		
	public virtual void InitDftColorValuesHead()
	{
		// Must match the number of cases in the switch below; a larger value would add variations
		// with empty lists that repeat the previous enabled count.
		maxVariationsHead = 5;
		
		listOfListDftColorValueArraysHead = new List<List<float[]>>();
		listOfListEx1ColorValueArraysHead = new List<List<float[]>>();
		listOfListSortingOrdersForRendHead = new List<List<int>>();
		
		for(int i=0; i<maxVariationsHead; i++)
		{
			// Fresh lists on each pass, because the outer lists keep references to them; reusing
			// one instance would make every variation share the same data.
			listDftColorValueArraysHead = new List<float[]>(); 
			listEx1ColorValueArraysHead = new List<float[]>(); 
			listSortingOrdersForRendHead = new List<int>();
			
			switch(i)
			{
				case 0:
					nroEnabledRendHead = 4;
					
					listDftColorValueArraysHead.Add(new float[]{0.14f, 0.478f, 0.717f});
					listDftColorValueArraysHead.Add(new float[]{0.975f, 0.975f, 0.975f});
					listDftColorValueArraysHead.Add(new float[]{0.14f, 0.478f, 0.717f});
					listDftColorValueArraysHead.Add(new float[]{0.517f, 0.564f, 0.419f});
					
					listEx1ColorValueArraysHead.Add(new float[]{0.95f, 0.5f, 0f});
					listEx1ColorValueArraysHead.Add(new float[]{0.975f, 0.975f, 0.975f});
					listEx1ColorValueArraysHead.Add(new float[]{0.95f, 0.5f, 0f});
					listEx1ColorValueArraysHead.Add(new float[]{0.3f, 0.63f, 0.36f});
					
					// Seven orders for the head renderers; index 5 is lowest (20) and index 6
					// highest (32) in this variation.
					listSortingOrdersForRendHead = new List<int>(new int[]{31,31,31,31,31,20,32});
					break;
					
				case 1:
					
					nroEnabledRendHead = 5;
										
					listDftColorValueArraysHead.Add(new float[]{0.773f, 0.945f, 0.875f});
					listDftColorValueArraysHead.Add(new float[]{0.68f, 0.7f, 0.2f});
					listDftColorValueArraysHead.Add(new float[]{0.9f, 0.95f, 0.95f});
					listDftColorValueArraysHead.Add(new float[]{0.9f, 0.7f, 0.3f});
					listDftColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
					
					listEx1ColorValueArraysHead.Add(new float[]{0.67f, 0.478f, 0.717f});
					listEx1ColorValueArraysHead.Add(new float[]{0.975f, 0.975f, 0.975f});
					listEx1ColorValueArraysHead.Add(new float[]{0.04f, 0.478f, 0.717f});
					listEx1ColorValueArraysHead.Add(new float[]{0.975f, 0.975f, 0.975f});
					listEx1ColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
					
					listSortingOrdersForRendHead = new List<int>(new int[]{31,31,31,31,31,20,32});
					
					break;
				
				case 2:
					
					nroEnabledRendHead = 5;
										
					listDftColorValueArraysHead.Add(new float[]{1f, 1f, 1f});
					listDftColorValueArraysHead.Add(new float[]{0.93f, 0.46f, 0.46f});
					listDftColorValueArraysHead.Add(new float[]{0.195f, 0.56f, 0.775f});
					listDftColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
					listDftColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
				
					listEx1ColorValueArraysHead.Add(new float[]{1f, 1f, 1f});
					listEx1ColorValueArraysHead.Add(new float[]{0.93f, 0.53f, 0.115f});
					listEx1ColorValueArraysHead.Add(new float[]{0.23f, 0.815f, 0.24f});
					listEx1ColorValueArraysHead.Add(new float[]{0.5f, 0.5f, 0.5f});
					listEx1ColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
										
					// Unlike variations 0, 1 and 3, slot 3 is raised to 32 and the last slot to
					// 33, which keeps the last one on top.
					listSortingOrdersForRendHead = new List<int>(new int[]{31,31,31,32,31,20,33});
										
					break;
					
				case 3:
					
					nroEnabledRendHead = 3;
										
					listDftColorValueArraysHead.Add(new float[]{0.225f, 0.2f, 0.2f});
					listDftColorValueArraysHead.Add(new float[]{0.715f, 0.715f, 0.715f});
					listDftColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
					
					listEx1ColorValueArraysHead.Add(new float[]{0.8f, 0.4f, 0.8f});
					listEx1ColorValueArraysHead.Add(new float[]{0.715f, 0.715f, 0.715f});
					listEx1ColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
										
					listSortingOrdersForRendHead = new List<int>(new int[]{31,31,31,31,31,20,32});
					
					break;
					
				case 4:
					
					nroEnabledRendHead = 5;
										
					listDftColorValueArraysHead.Add(new float[]{1f, 1f, 1f});
					listDftColorValueArraysHead.Add(new float[]{0.735f, 0.125f, 0f});
					listDftColorValueArraysHead.Add(new float[]{0.15f, 0.15f, 0.15f});
					listDftColorValueArraysHead.Add(new float[]{0.6f, 0.6f, 0.6f});
					listDftColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
				
					listEx1ColorValueArraysHead.Add(new float[]{0.95f, 0.95f, 0.4f});
					listEx1ColorValueArraysHead.Add(new float[]{0.1f, 0.1f, 0.1f});
					listEx1ColorValueArraysHead.Add(new float[]{0.1f, 0.1f, 0.1f});
					listEx1ColorValueArraysHead.Add(new float[]{0.6f, 0.6f, 0.6f});
					listEx1ColorValueArraysHead.Add(new float[]{0.815f, 0.585f, 0.585f});
										
					listSortingOrdersForRendHead = new List<int>(new int[]{31,31,31,32,31,20,33});
					
					break;
					
			}
		
			// All four lists gain one entry per variation in the same order, so one variation
			// number indexes each of them.
			listNroEnabledRendHead.Add(nroEnabledRendHead);
			listOfListDftColorValueArraysHead.Add(listDftColorValueArraysHead);
			listOfListEx1ColorValueArraysHead.Add(listEx1ColorValueArraysHead);
			listOfListSortingOrdersForRendHead.Add(listSortingOrdersForRendHead);
		}
	}
	
	public virtual void InitDftColorValuesBody()
	{
		// Three variations, matching InitGroupsOfBodyRends; the triple count per case (3, 4, 3)
		// equals that variation's group count.
		maxVariationsBody = 3;
		
		listOfListDftColorValueArraysBodyGroups = new List<List<float[]>>();
		listOfListEx1ColorValueArraysBodyGroups = new List<List<float[]>>();
		
		for(int i=0; i<maxVariationsBody; i++)
		{
			listDftColorValueArraysBodyGroups = new List<float[]>();
			listEx1ColorValueArraysBodyGroups = new List<float[]>();
			
			switch(i)
			{
				case 0:
				
					listDftColorValueArraysBodyGroups.Add(new float[]{0.14f, 0.478f, 0.717f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.975f, 0.975f, 0.975f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.14f, 0.478f, 0.717f});
					
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.8f, 0.55f, 0.24f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.975f, 0.975f, 0.975f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.8f, 0.55f, 0.24f});
					
					break;
					
				case 1:
				
					listDftColorValueArraysBodyGroups.Add(new float[]{0.55f, 0.36f, 0.16f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.3f, 0.3f, 0.3f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.815f, 0.585f, 0.585f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.9f, 0.3f, 0.32f});
					
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.05f, 0.478f, 0.717f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.53f, 0.4f, 0.26f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.815f, 0.585f, 0.585f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.95f, 0.85f, 0.45f});
					
					break;
					
				case 2:
				
					listDftColorValueArraysBodyGroups.Add(new float[]{0.55f, 0.36f, 0.16f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.815f, 0.585f, 0.585f});
					listDftColorValueArraysBodyGroups.Add(new float[]{0.55f, 0.36f, 0.16f});
					
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.05f, 0.478f, 0.717f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.815f, 0.585f, 0.585f});
					listEx1ColorValueArraysBodyGroups.Add(new float[]{0.05f, 0.478f, 0.717f});
					
					break;
			}
			
			listOfListDftColorValueArraysBodyGroups.Add(listDftColorValueArraysBodyGroups);
			listOfListEx1ColorValueArraysBodyGroups.Add(listEx1ColorValueArraysBodyGroups);
		}
	}
	
	
	public virtual void InitListOfListRendBody()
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
		
		// The order of these Adds decides which child of the biker feeds which list: list i reads
		// child 1+i, and child 0 is never read.
		listOfListRendBody.Add(listRendBody);  
		listOfListRendBody.Add(listRendArm1); 
		listOfListRendBody.Add(listRendArm2);
		listOfListRendBody.Add(listRendForeArm1);
		listOfListRendBody.Add(listRendForeArm2);
		listOfListRendBody.Add(listRendLeg1);
		listOfListRendBody.Add(listRendLeg2);
		listOfListRendBody.Add(listRendShoe1); 
		listOfListRendBody.Add(listRendShoe2);

		SpriteRenderer rend = null;
		
		for(int i=0; i<listOfListRendBody.Count; i++)
		{
			// Seven renderers per part. GetChild throws if a part has fewer children, and a child
			// without a SpriteRenderer leaves a null entry.
			for(int j=0; j<7; j++)
			{
				rend = (SpriteRenderer)biker.GetChild(1+i).transform.GetChild(j).GetComponent(typeof(SpriteRenderer));
				listOfListRendBody[i].Add(rend);	
			}
		}
	}
	
	public virtual void InitListGroupsOfBodyRends()
	{
		// Appends nroGroupsOfBodyRends empty groups to the current listGroupsOfBodyRends; the
		// caller sets that count and creates a fresh outer list first, or the groups pile onto the
		// previous variation.
		for(int i=0; i<nroGroupsOfBodyRends; i++)
		{
			listGroupsOfBodyRends.Add(new List<SpriteRenderer>());
		}
	}
	
	public virtual void InitGroupsOfBodyRends()
	{
		// Also set in InitDftColorValuesBody; the two values must agree so that colors and groups
		// line up by variation.
		maxVariationsBody = 3;
		
		listOfNroGroupsOfBodyRends = new List<int>();
		listOfListGroupsOfBodyRends = new List<List<List<SpriteRenderer>>>();	
		listOfListCurrentBodyRendCounters = new List<List<List<int>>>();
		
		for(int i=0; i<maxVariationsBody; i++)
		{
			listGroupsOfBodyRends = new List<List<SpriteRenderer>>();	
			
			switch(i)
			{
				case 0:
				
					nroGroupsOfBodyRends = 3;
					InitListGroupsOfBodyRends();
					
					// The second index picks which of a part's seven child renderers is used: [0]
					// here, and [1] for the second child in group 1.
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
						
					// Counters split each group into consecutive runs, either a body renderer
					// alone or a matching 1 and 2 pair. Group 0 holds body, two legs and two
					// shoes, giving {1,2,2}. Group 1 gives {2,1,2,2} for arms, body, legs and
					// shoes. Each run list sums to its group's size (5, 7, 2).
					listCurrentBodyRendCounters = new List<List<int>>
					(new List<int>[] {new List<int>(new int[] {1,2,2}), new List<int>(new int[] {2,1,2,2}), new List<int>(new int[] {2})});
				
					break;
					
				case 1:
				
					nroGroupsOfBodyRends = 4;
					InitListGroupsOfBodyRends();
					
					listGroupsOfBodyRends[0].Add(listRendLeg1[0]);
					listGroupsOfBodyRends[0].Add(listRendLeg2[0]);
					listGroupsOfBodyRends[0].Add(listRendShoe1[0]);
					listGroupsOfBodyRends[0].Add(listRendShoe2[0]);
					
					listGroupsOfBodyRends[1].Add(listRendShoe1[1]);
					listGroupsOfBodyRends[1].Add(listRendShoe2[1]);	
					
					listGroupsOfBodyRends[2].Add(listRendForeArm1[0]);
					listGroupsOfBodyRends[2].Add(listRendForeArm2[0]);
					
					listGroupsOfBodyRends[3].Add(listRendArm1[0]);
					listGroupsOfBodyRends[3].Add(listRendArm2[0]);
					listGroupsOfBodyRends[3].Add(listRendBody[0]);
					
					// Group 3 holds the two arms and then the body, hence {2,1}; group 1 uses the
					// shoes' [1] renderers.
					listCurrentBodyRendCounters = new List<List<int>>
					(new List<int>[] {new List<int>(new int[] {2,2}), new List<int>(new int[] {2}), new List<int>(new int[] {2}), new List<int>(new int[] {2,1})});
				
					break;
				
				case 2:
				
					nroGroupsOfBodyRends = 3;
					InitListGroupsOfBodyRends();
	
					listGroupsOfBodyRends[0].Add(listRendArm1[0]);
					listGroupsOfBodyRends[0].Add(listRendArm2[0]);
					listGroupsOfBodyRends[0].Add(listRendBody[0]);
					listGroupsOfBodyRends[0].Add(listRendForeArm1[0]);
					listGroupsOfBodyRends[0].Add(listRendForeArm2[0]);
					
					listGroupsOfBodyRends[1].Add(listRendForeArm1[1]);
					listGroupsOfBodyRends[1].Add(listRendForeArm2[1]);
					
					listGroupsOfBodyRends[2].Add(listRendLeg1[0]);
					listGroupsOfBodyRends[2].Add(listRendLeg2[0]);
					listGroupsOfBodyRends[2].Add(listRendShoe1[0]);
					listGroupsOfBodyRends[2].Add(listRendShoe2[0]);
					
					// Group 0 is arms, body and forearms, giving {2,1,2}; the forearms' [1]
					// renderers form a group of their own.
					listCurrentBodyRendCounters = new List<List<int>>
					(new List<int>[] {new List<int>(new int[] {2,1,2}), new List<int>(new int[] {2}), new List<int>(new int[] {2,2})});
					
					break;
			}
			
			// Appended after the switch, so all three lists stay aligned by variation number.
			listOfNroGroupsOfBodyRends.Add(nroGroupsOfBodyRends);
			listOfListGroupsOfBodyRends.Add(listGroupsOfBodyRends);
		    listOfListCurrentBodyRendCounters.Add(listCurrentBodyRendCounters);
		}
	}
	
	/// <summary>
	/// Empty virtual hook, like Awake; nothing in this class calls it.
	/// </summary>
	public virtual void Main()
	{
	
	}	
	
}
