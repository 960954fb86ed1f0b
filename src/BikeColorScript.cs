/*
 * Lets a vehicle's rims and pipes be changed. Rims cycle through a wrapping index, and each change
 * loads the same sprite onto the front and rear renderers. Pipes cycle through the allowed indices
 * in arrAvailPipeInd. Each switch writes the outgoing pipe's per-part RGB and orientation to
 * PlayerPrefs under keys built from the vehicle, pipe and part indices. It then rebinds renderers
 * under the new pipe's transform, loads its sprites, restores saved colors with defaults as
 * fallback, and reapplies sorting orders. The order matters: tfCurrPipe is set before
 * UpdatePipeRends, which refills listRendPipes before the sprite and sorting steps index it.
 */
using UnityEngine;
using UnityEngine.UI;



public partial class BikeColorScript : MonoBehaviour
{
		/// <summary>
		/// Ranges from 0 to maxRims - 1 because PrevRim and NextRim wrap at those bounds.
		/// </summary>
		public virtual int GetCurrentRimInd ()								{ return currentRimInd;}

		/// <summary>
		/// Takes the vehicle's default rim from dftRimInd and builds the resource path by appending
		/// the index, so rim 3 loads pathRims + "3".
		/// </summary>
		public virtual void SetRimToDft (int _chosenCarInd)
		{
				currentRimInd = dftRimInd [_chosenCarInd];
				srRimFront.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
				srRimRear.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
		}

		public virtual void PrevRim ()
		{
				// Wraps downward: with maxRims 5, index 0 becomes 4.
				if (currentRimInd == 0)
						currentRimInd = maxRims - 1;						
				else
						currentRimInd--;
				
				srRimFront.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
				srRimRear.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
		}

		public virtual void NextRim ()
		{
				// Wraps upward: with maxRims 5, index 4 becomes 0.
				if (currentRimInd == maxRims - 1)
						currentRimInd = 0;
				else
						currentRimInd++;

				srRimFront.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
				srRimRear.sprite = Resources.Load<Sprite> (pathRims + currentRimInd);
		}

		//Pipes

		public virtual int GetCurrentPipeInd ()
		{
				// Returns the slot in arrAvailPipeInd, not currentPipeInd. For arrAvailPipeInd
				// {0,3,6} and pipe 6 it returns 2.
				return currIndForArrAvailPipeInd;
		}

		/// <summary>
		/// The first loop disables the previous pipe's renderers before the list is dropped, so
		/// they stop drawing. It needs listRendPipes to hold at least howManyPipeRends entries on
		/// entry.
		/// </summary>
		public virtual void UpdatePipeRends ()
		{
				for (int i = 0; i < howManyPipeRends; i++)
						listRendPipes [i].enabled = false;

				listRendPipes.Clear ();
		
				// Takes the first howManyPipeRends children of tfCurrPipe, in child order. Each
				// child must carry a SpriteRenderer.
				for (int i = 0; i < howManyPipeRends; i++) {
						listRendPipes.Add ((SpriteRenderer)tfCurrPipe.GetChild (i).GetComponent (typeof(SpriteRenderer)));
						listRendPipes [i].enabled = true;
				}
		}

		public virtual void LoadPipeSpritesToRends (int _chosenCarInd)
		{
				// The path starts from the pipe index alone. With variation 1, only the listed
				// vehicle indices switch to a Variations folder.
				pathPipes = "Pipes/Pipe" + currentPipeInd + "/";
				// The else-if branches bind to the inner if, so every variation path needs the
				// flag to equal 1. Pipe 6 with vehicle 24 gives "Pipes/Pipe6/Variations/1/".
				if (arrVariationsForPipes [currentPipeInd] == 1)
						if (currentPipeInd == 0) {
								if (_chosenCarInd == 6 || _chosenCarInd == 9 || _chosenCarInd == 10 || _chosenCarInd == 11 || _chosenCarInd == 18 || _chosenCarInd == 19 || _chosenCarInd == 20 || _chosenCarInd == 26 || _chosenCarInd == 27 || _chosenCarInd == 31)
										pathPipes = "Pipes/Pipe" + currentPipeInd + "/" + "Variations/" + 0 + "/";
						} else if (currentPipeInd == 6) {
								if (_chosenCarInd == 9 || _chosenCarInd == 10 || _chosenCarInd == 11 || _chosenCarInd == 18 || _chosenCarInd == 19 || _chosenCarInd == 20 || _chosenCarInd == 26)
										pathPipes = "Pipes/Pipe" + currentPipeInd + "/" + "Variations/" + 0 + "/";
								else if (_chosenCarInd == 24)
										pathPipes = "Pipes/Pipe" + currentPipeInd + "/" + "Variations/" + 1 + "/";
						} else if (currentPipeInd == 8) {
								if (_chosenCarInd == 24)
										pathPipes = "Pipes/Pipe" + currentPipeInd + "/" + "Variations/" + 0 + "/";
						}
				// Renderers 0 to 2 get the colorable sprites and renderer 3 gets the static sprite
				// chosen by arrStaticForPipes. At least four renderers must be bound.
				listRendPipes [0].sprite = Resources.Load<Sprite> (pathPipes + "colorPart" + 0);
				listRendPipes [1].sprite = Resources.Load<Sprite> (pathPipes + "colorPart" + 1);
				listRendPipes [2].sprite = Resources.Load<Sprite> (pathPipes + "colorPart" + 2);
				listRendPipes [3].sprite = Resources.Load<Sprite> (pathPipes + "staticVar" + arrStaticForPipes [currentPipeInd]);
		}

		/// <summary>
		/// Resets to the default pipe. It rebinds renderers, overwrites the stored colors of every
		/// pipe with the default table, applies the current pipe's colors, resets stored
		/// orientations and reapplies sorting orders.
		/// </summary>
		public virtual void SetPipeToDft (int _chosenCarInd)
		{
				currentPipeInd = dftPipeInd;

				// IndexOf returns -1 when dftPipeInd is not in arrAvailPipeInd.
				currIndForArrAvailPipeInd = System.Array.IndexOf (arrAvailPipeInd, currentPipeInd);
				tfCurrPipe = tfPipes.GetChild (currentPipeInd);
				UpdatePipeRends ();
				LoadPipeSpritesToRends (_chosenCarInd);

		
				// Writes every pipe, not just the current one, so later switches read defaults for
				// all pipes. Vehicle 2, pipe 1, part 0 red uses the key
				// "CarInd2PipeInd1PipePartInd0ColorComp:r".
				for (int i = 0; i < howManyPipes; i++)
						for (int p = 0; p < arrHowManyColorablePipeParts [i]; p++) {
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "r",			listDftColorValuesPipes [i] [p] [0]);
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "g",			listDftColorValuesPipes [i] [p] [1]);
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "b",			listDftColorValuesPipes [i] [p] [2]);
						}
				


				listCurrentColorValuesPipes.Clear ();

				// Copies each component into a new array, so later edits to
				// listCurrentColorValuesPipes leave the default table unchanged.
				for (int i = 0; i < arrHowManyColorablePipeParts [currentPipeInd]; i++)
						listCurrentColorValuesPipes.Add (new float[] {listDftColorValuesPipes [currentPipeInd] [i] [0], listDftColorValuesPipes [currentPipeInd] [i] [1], listDftColorValuesPipes [currentPipeInd] [i] [2]});
				 
				for (int i = 0; i < arrHowManyColorablePipeParts [currentPipeInd]; i++)
						InitPartColors (_PIPES, i, listCurrentColorValuesPipes [i]);



				// Stored orientations must be reset before currentPipeOrient takes the default, so
				// the sorting step below uses unshifted orders.
				UpdateDftPipeOrientForAllPipes (_chosenCarInd);

				currentPipeOrient = arrDftPipeOrient [currentPipeInd];



				setPipePartsSortingOrders ();
		}

		/// <summary>
		/// Follows the same sequence as SetPipeToDft, except that stored and current colors come
		/// from listEx1ColorValuesPipes.
		/// </summary>
		public virtual void SetPipeToEx1 (int _chosenCarInd)
		{
				currentPipeInd = 0;
				currentPipeInd = dftPipeInd;
                currIndForArrAvailPipeInd = System.Array.IndexOf (arrAvailPipeInd, currentPipeInd);
				tfCurrPipe = tfPipes.GetChild (currentPipeInd);
				UpdatePipeRends ();
				LoadPipeSpritesToRends (_chosenCarInd);
				
		
				for (int i = 0; i < howManyPipes; i++)
						for (int p = 0; p < arrHowManyColorablePipeParts [i]; p++) {
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "r",			listEx1ColorValuesPipes [i] [p] [0]);
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "g",			listEx1ColorValuesPipes [i] [p] [1]);
								PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipePartInd" + p + "ColorComp:" + "b",			listEx1ColorValuesPipes [i] [p] [2]);
						}
				


				listCurrentColorValuesPipes.Clear ();

				for (int i = 0; i < arrHowManyColorablePipeParts [currentPipeInd]; i++)
						listCurrentColorValuesPipes.Add (new float[] {listEx1ColorValuesPipes [currentPipeInd] [i] [0], listEx1ColorValuesPipes [currentPipeInd] [i] [1], listEx1ColorValuesPipes [currentPipeInd] [i] [2]});
				 
				for (int i = 0; i < arrHowManyColorablePipeParts [currentPipeInd]; i++)
						InitPartColors (_PIPES, i, listCurrentColorValuesPipes [i]);
				

				UpdateDftPipeOrientForAllPipes (_chosenCarInd);

				currentPipeOrient = arrDftPipeOrient [currentPipeInd];



				setPipePartsSortingOrders ();
		}

		/// <summary>
		/// Saves the outgoing pipe's colors from the renderers themselves, so any tint already
		/// shown is kept. This must run before currentPipeInd changes, or the values would be
		/// stored under the new pipe's keys.
		/// </summary>
		public virtual void PrevPipe (int _chosenCarInd)
		{								
				for (int i = 0; i<arrHowManyColorablePipeParts[currentPipeInd]; i++) {
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "r", listRendPipes [i].color.r);
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "g", listRendPipes [i].color.g);
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "b", listRendPipes [i].color.b);
				}
				PlayerPrefs.SetInt ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipeOrient", currentPipeOrient);
				
				// Wraps to the last slot: with {0,3,6}, slot 0 moves to slot 2, pipe 6.
				if (currIndForArrAvailPipeInd == 0) {
						currIndForArrAvailPipeInd = arrAvailPipeInd.Length - 1;
						currentPipeInd = arrAvailPipeInd [currIndForArrAvailPipeInd];

				} else {
						currIndForArrAvailPipeInd = currIndForArrAvailPipeInd - 1;
						currentPipeInd = arrAvailPipeInd [currIndForArrAvailPipeInd];
				}





				// The child transform is chosen by pipe index, not slot. Renderers must be rebound
				// before sprites load.
				tfCurrPipe		= tfPipes.GetChild (currentPipeInd);
				UpdatePipeRends ();
				LoadPipeSpritesToRends (_chosenCarInd);

				// Restores this vehicle's saved colors for the new pipe. Parts with no stored key
				// fall back to the default table.
				UpdatePipesColorValList (_chosenCarInd);

				for (int i = 0; i<arrHowManyColorablePipeParts[currentPipeInd]; i++)
						InitPartColors (_PIPES, i, listCurrentColorValuesPipes [i]);

				// Orientation is restored before setPipePartsSortingOrders, which compares it with
				// the pipe's default.
				currentPipeOrient = PlayerPrefs.GetInt ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipeOrient", arrDftPipeOrient [currentPipeInd]);
               
				setPipePartsSortingOrders ();
		}

		/// <summary>
		/// Mirrors PrevPipe, moving one slot forward instead.
		/// </summary>
		public virtual void NextPipe (int _chosenCarInd)
		{					
				for (int i = 0; i<arrHowManyColorablePipeParts[currentPipeInd]; i++) {
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "r", listRendPipes [i].color.r);
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "g", listRendPipes [i].color.g);
						PlayerPrefs.SetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "b", listRendPipes [i].color.b);
				}
				PlayerPrefs.SetInt ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipeOrient", currentPipeOrient);
				
				// Wraps to the first slot: with {0,3,6}, slot 2 moves to slot 0, pipe 0.
				if (currIndForArrAvailPipeInd == arrAvailPipeInd.Length - 1) {
						currIndForArrAvailPipeInd = 0;
						currentPipeInd = arrAvailPipeInd [currIndForArrAvailPipeInd];

				} else {
						currIndForArrAvailPipeInd = currIndForArrAvailPipeInd + 1;
						currentPipeInd = arrAvailPipeInd [currIndForArrAvailPipeInd];
				}





				tfCurrPipe		= tfPipes.GetChild (currentPipeInd);
				UpdatePipeRends ();
				LoadPipeSpritesToRends (_chosenCarInd);

				UpdatePipesColorValList (_chosenCarInd);

				for (int i = 0; i<arrHowManyColorablePipeParts[currentPipeInd]; i++)
						InitPartColors (_PIPES, i, listCurrentColorValuesPipes [i]);

				currentPipeOrient = PlayerPrefs.GetInt ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipeOrient", arrDftPipeOrient [currentPipeInd]);
        
				setPipePartsSortingOrders ();

		}

		/// <summary>
		/// Builds one three-component entry for each colorable part of the current pipe. Each
		/// component falls back separately to its default when its key is absent.
		/// </summary>
		public virtual void UpdatePipesColorValList (int _chosenCarInd)
		{
				listCurrentColorValuesPipes.Clear ();

				for (int i = 0; i<arrHowManyColorablePipeParts[currentPipeInd]; i++)
						listCurrentColorValuesPipes.Add (new float[]{
								PlayerPrefs.GetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "r", listDftColorValuesPipes [currentPipeInd] [i] [0]),
								PlayerPrefs.GetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "g", listDftColorValuesPipes [currentPipeInd] [i] [1]),
								PlayerPrefs.GetFloat ("CarInd" + _chosenCarInd + "PipeInd" + currentPipeInd + "PipePartInd" + i + "ColorComp:" + "b", listDftColorValuesPipes [currentPipeInd] [i] [2])});
		}

		public virtual void FlipPipeToOtherSide ()
		{
				// Any value other than 0 becomes 0.
				if (currentPipeOrient == 0)
						currentPipeOrient = 1;
				else
						currentPipeOrient = 0;		

				setPipePartsSortingOrders ();
		}

		/// <summary>
		/// Matching the default orientation uses the table as is. Otherwise the table is shifted by
		/// pipeOrientSlctrVal: down when flipping a default of 1 to 0, up when flipping 0 to 1.
		/// With a table value of 10, an offset of 20 and default 0, orientation 1 gives 30. Values
		/// outside 0 and 1 match no branch and leave the orders unchanged.
		/// </summary>
		public virtual void setPipePartsSortingOrders ()
		{
				if (currentPipeOrient == arrDftPipeOrient [currentPipeInd]) {
						listRendPipes [0].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [0];
						listRendPipes [1].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [1];
						listRendPipes [2].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [2];
						listRendPipes [3].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [3];

				} else if (currentPipeOrient == 0 && arrDftPipeOrient [currentPipeInd] == 1) {
						listRendPipes [0].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [0] - pipeOrientSlctrVal;
						listRendPipes [1].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [1] - pipeOrientSlctrVal;
						listRendPipes [2].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [2] - pipeOrientSlctrVal;
						listRendPipes [3].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [3] - pipeOrientSlctrVal;

				} else if (currentPipeOrient == 1 && arrDftPipeOrient [currentPipeInd] == 0) {
						listRendPipes [0].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [0] + pipeOrientSlctrVal;
						listRendPipes [1].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [1] + pipeOrientSlctrVal;
						listRendPipes [2].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [2] + pipeOrientSlctrVal;
						listRendPipes [3].sortingOrder = arrDftSortingOrdersForPartsPipes [currentPipeInd] [3] + pipeOrientSlctrVal;
				}
		}

		public virtual void UpdateDftPipeOrientForAllPipes (int _chosenCarInd)
		{
				// Covers pipe indices 0 to 9 regardless of howManyPipes, so arrDftPipeOrient needs
				// at least ten entries.
				for (int i = 0; i < 10; i++)
						PlayerPrefs.SetInt ("CarInd" + _chosenCarInd + "PipeInd" + i + "PipeOrient", arrDftPipeOrient [i]);

		}
}
