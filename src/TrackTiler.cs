using UnityEngine;

/// <summary>
/// Loops two track pieces by moving whichever lies behind forward by trackLength each time the
/// camera crosses a 900-unit boundary.
/// </summary>
public class TrackTiler : MonoBehaviour {

    public GameObject track1; 
    public GameObject track2;
    GameObject playerPos;
    bool canMoveTrack;
    float dist;
    int track = 1;
    /// <summary>
    /// Twice the 900-unit spacing used in Update, so each jump puts a piece just ahead of the
    /// other.
    /// </summary>
    float trackLength = 1800;

	// Use this for initialization
	void Start () {
        playerPos = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {

            // C# % keeps the sign of x, so with the camera moving toward negative x this lies in
            // (-900, 0]. At x = -1005, dist is -105.
            dist = Mathf.Round(playerPos.transform.localPosition.x % 900);

        // canMoveTrack makes this fire only once per 900-unit window. It is reset only after dist
        // comes back into (-20, 0], near the next boundary.
        if (dist < -100 && dist > -120 && canMoveTrack)
        {        

            // Alternates which piece moves so that each is moved every other time.
            if(track == 0)
            {
                track = 1;
                track1.gameObject.transform.localPosition = new Vector3(track1.gameObject.transform.localPosition.x - trackLength, track1.gameObject.transform.localPosition.y, track1.gameObject.transform.localPosition.z);                                   
            }
            else
            {
                track = 0;
                track2.gameObject.transform.localPosition = new Vector3(track2.gameObject.transform.localPosition.x - trackLength, track2.gameObject.transform.localPosition.y, track2.gameObject.transform.localPosition.z);                                                       
            }  
            
            canMoveTrack = false;
        }

        if (dist <= 0 && dist > -20 && !canMoveTrack)
            canMoveTrack = true;
	}
}
