/*
 * Keeps two background tiles scrolling and leapfrogging around the biker on the x axis, and on
 * some tracks pins them vertically to the biker. Awake finds the lap time manager, and Start reads
 * the biker, ragdoll and tiles through it. Each unpaused frame, Update first sets heights, then
 * compares the biker's x with thresholds built from dist, counter and totalInc. When a threshold
 * is crossed, it moves one tile to the far side of the other and swaps which tile is first.
 * IncBackgroundSpeed adds a speed-scaled leftward drift that totalInc records.
 */
using UnityEngine;
using System;

[Serializable] 
public class BackgroundScript : FirstScript
{
    /// <summary>
    /// Found by object name in Awake. Start, Update and IncBackgroundSpeed all read the car and
    /// race state through it.
    /// </summary>
    public LapTimeManagerScript lapTimeManager;
    private Transform biker;

    private Transform bikerRagdoll;

    /// <summary>
    /// Spacing between the two tiles. Every shift places the moved tile exactly dist away from the
    /// other one.
    /// </summary>
    public float dist;

    public GameObject b1;
    public GameObject b2;

    /// <summary>
    /// Set to 1 in Start. It rises or falls by one with each shift and scales dist into the x
    /// thresholds.
    /// </summary>
    public float counter;

    /// <summary>
    /// Swapped after every shift, so first always names the tile that will be moved next.
    /// </summary>
    private GameObject first;
    private GameObject second;
    private GameObject prevFirst;
    private GameObject prevSecond;

    public GameObject helper1;
    public GameObject helper2;

    /// <summary>
    /// Running sum of every leftward drift. It is subtracted from each threshold so the thresholds
    /// move with the tiles.
    /// </summary>
    private float totalInc;
    private float inc;
    private float minInc;

    public BackgroundScript() {
        minInc = 0.25f;
    }

    public override void Awake() {
        base.Awake();

        // Awake runs before Start, so Start can already use lapTimeManager.carScript.
        lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
    }

    public virtual void Start()
    {
        biker = lapTimeManager.carScript.bikerPosGOCurr.transform;

        bikerRagdoll = lapTimeManager.carScript.bikerRagdoll.transform;

        first = b1;
        second = b2;

        counter = 1;

        // The helpers are only looked up on track 7, and Update only touches them on that track.
        if(chosenTrackInd == 7)
        {
            helper1 = GameObject.Find("Background/helper1").gameObject;
            helper2 = GameObject.Find("Background/helper2").gameObject;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {


        // While paused, nothing moves and totalInc does not grow.
        if(lapTimeManager.touchManager2.paused) {
            return;
        }

        float verticalOffset;


        // Track 7 keeps both tiles and both helpers 5 units above the biker at all times. Tracks 9
        // and 10 do this only until playerHitRoad is set.
        if(chosenTrackInd == 7)
        {

                verticalOffset = 5.0f;
            
                Vector3 pos1 = first.transform.position;
                pos1.y = biker.position.y + verticalOffset;
                first.transform.position = pos1;

                Vector3 pos2 = second.transform.position;
                pos2.y = biker.position.y + verticalOffset;
                second.transform.position = pos2;

                Vector3 pos3 = helper1.transform.position;
                pos3.y = biker.position.y + verticalOffset;
                helper1.transform.position = pos3;

                Vector3 pos4 = helper2.transform.position;
                pos4.y = biker.position.y + verticalOffset;
                helper2.transform.position = pos4;

          


        }

        if(chosenTrackInd == 9) {

            if(!lapTimeManager.playerHitRoad) {
                verticalOffset = 5.0f;
            
                Vector3 pos1 = first.transform.position;
                pos1.y = biker.position.y + verticalOffset;
                first.transform.position = pos1;

                Vector3 pos2 = second.transform.position;
                pos2.y = biker.position.y + verticalOffset;
                second.transform.position = pos2;


            }
                
        } else if(chosenTrackInd == 10) {

                    if(!lapTimeManager.playerHitRoad) {

                        verticalOffset = 6.0f;
                        Vector3 pos1 = first.transform.position;
                        pos1.y = biker.position.y + verticalOffset;
                        first.transform.position = pos1;

                        Vector3 pos2 = second.transform.position;
                        pos2.y = biker.position.y + verticalOffset;
                        second.transform.position = pos2;
                    }

                    
        }



        if(!lapTimeManager.raceFinishedForPlayer) {   
            // Example: with dist 100, counter 3 and totalInc 10, the threshold is 290. A biker at
            // x 280 sends first to second.x + 100 and makes counter 4. Otherwise the else branch
            // tests x against 190.
            if(biker.position.x < dist * counter - totalInc) {

                counter += 1;
                prevFirst = first;
                prevSecond = second;
                Vector3 pos = first.transform.position;
                pos.x = second.transform.position.x + dist;
                first.transform.position = pos;
                first = prevSecond;
                second = prevFirst;

            } else if(biker.position.x >= dist * (counter - 1) - totalInc) {      
                counter -= 1;
                prevFirst = first;
                prevSecond = second;
                Vector3 pos2 = first.transform.position;
                pos2.x = second.transform.position.x - dist;
                first.transform.position = pos2;
                first = prevSecond;
                second = prevFirst;
            }

            // The leftward drift runs only while the race is unfinished.
            IncBackgroundSpeed();


        } else if(lapTimeManager.raceFinishedForPlayer) {
            

            // Once the race is finished, nothing moves if the player hit the road. Otherwise only
            // the forward shift is checked, with no drift, using whichever of the biker or the
            // ragdoll is active.
            if(lapTimeManager.playerHitRoad) {  

                
            } else if(!lapTimeManager.playerHitRoad) {
              

                if(biker.gameObject.activeInHierarchy) {

                    if(biker.position.x < dist * counter - totalInc) {

                        counter += 1;
                        prevFirst = first;
                        prevSecond = second;
                        Vector3 pos = first.transform.position;
                        pos.x = second.transform.position.x + dist;
                        first.transform.position = pos;
                        first = prevSecond;
                        second = prevFirst;
                    }
                } else if(bikerRagdoll.gameObject.activeInHierarchy) {

                    if(bikerRagdoll.position.x < dist * counter - totalInc) {

                        counter += 1;
                        prevFirst = first;
                        prevSecond = second;
                        Vector3 pos = first.transform.position;
                        pos.x = second.transform.position.x + dist;
                        first.transform.position = pos;
                        first = prevSecond;
                        second = prevFirst;
                    }
                }

            

            }
        
        }
        


    }

    public virtual void IncBackgroundSpeed() {
        // Example: at half of topSpeed, inc is 0.25 × 0.5 = 0.125 per frame. Both tiles move left
        // by that amount.
        inc = minInc * (lapTimeManager.carScript.velocityMagnitude / lapTimeManager.carScript.topSpeed);
        totalInc += inc;
        Vector3 pos1 = first.transform.position;
        pos1.x = first.transform.position.x - inc;
        first.transform.position = pos1;
        Vector3 pos2 = second.transform.position;
        pos2.x = second.transform.position.x - inc;
        second.transform.position = pos2;
    }

}
