using UnityEngine;

public class LevelsScript : MonoBehaviour {

   
    public Transform[] fireTransforms;
    public Transform[] landingPointTransforms;
    public float[] levelTimes;
    public Transform fire;
    public Transform landingPoint;
    LevelTimer levelTimer;


	// Use this for initialization
	void Start () {

        // Matches the saved LoadedLevel 1 to 10 against array index i-1, so each array needs at
        // least as many entries as the highest level used.
        for (int i = 1; i <= 10; i++)
        {
            if (PlayerPrefs.GetInt("LoadedLevel") == i)
            {
                fire.position = fireTransforms[i-1].position;
                fire.rotation = fireTransforms[i-1].rotation;
                landingPoint.position = landingPointTransforms[i-1].position;
                landingPoint.rotation = landingPointTransforms[i-1].rotation; 
                levelTimer.timer = levelTimes[i-1];
            }
        }
        // A zero or negative time, whether from no match or from the array, falls back to the
        // first level's time.
        if (levelTimer.timer <= 0)
            levelTimer.timer = levelTimes[0];

        // With no saved level the fire and landing point go to the first entries; the timer is
        // already handled above.
        if (PlayerPrefs.GetInt("LoadedLevel") == 0)
        {
            fire.position = fireTransforms[0].position;
            fire.rotation = fireTransforms[0].rotation;
            landingPoint.position = landingPointTransforms[0].position;
            landingPoint.rotation = landingPointTransforms[0].rotation; 

        }

	}

    void Awake()
    {
        levelTimer = gameObject.GetComponent<LevelTimer>();
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
