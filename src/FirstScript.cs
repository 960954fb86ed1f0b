/*
 * Loads the saved menu choices from PlayerPrefs on Awake, one field at a time. Each isSet flag
 * that is already true keeps the current value, for example one set in the Inspector; otherwise
 * the saved index is read, defaulting to 0.
 */
using UnityEngine;
public class FirstScript : MonoBehaviour
{
	public int howManyHeads;
	public int chosenTrackInd;
	public int chosenCarInd;
	public int chosenHeadInd;
	public int chosenBodyInd;
	public int chosenPassengerHeadInd;
	public int chosenPassengerBodyInd;
	public bool isSetTrack;
	public bool isSetCar;
	public bool isSetHead;
	public bool isSetBody;
	public bool isSetPassengerHead;
	public bool isSetPassengerBody;
	public virtual void Awake()
	{
		// A zero head count is replaced by the saved value, which defaults to 1.
		if (howManyHeads == 0)
			howManyHeads = PlayerPrefs.GetInt("Heads", 1);
		if (!isSetTrack)
		{
			isSetTrack = true;
			chosenTrackInd = PlayerPrefs.GetInt("ChosenTrack", 0);
		}
		if (!isSetCar)
		{
			isSetCar = true;
			chosenCarInd = PlayerPrefs.GetInt("ChosenCar", 0);
		}
		if (!isSetHead)
		{
			isSetHead = true;
			chosenHeadInd = PlayerPrefs.GetInt("ChosenHead", 0);
		}
		if (!isSetBody)
		{
			isSetBody = true;
			chosenBodyInd = PlayerPrefs.GetInt("ChosenBody", 0);
		}
		if (!isSetPassengerHead)
		{
			isSetPassengerHead = true;
			chosenPassengerHeadInd = PlayerPrefs.GetInt("ChosenPassengerHead", 0);
		}
		if (!isSetPassengerBody)
		{
			isSetPassengerBody = true;
			chosenPassengerBodyInd = PlayerPrefs.GetInt("ChosenPassengerBody", 0);
		}
	}
}
