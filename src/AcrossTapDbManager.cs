/*
 * Defines a small data class with a formatted string form, and a component that ties TapDB session
 * calls to the Unity lifecycle: it starts the session in Start, sends onResume or onStop as the
 * app resumes or pauses, and sends onStop on quit.
 */
using UnityEngine;
using LitJson;

public class TestObjectClass
{
    public string name;
    public int value1;
    public float value2;

    public TestObjectClass(string name, int value1, float value2)
    {
        this.name   = name;
        this.value1 = value1;
        this.value2 = value2;
    }
    public override string ToString()
    {
        return string.Format("name={0} value1={1} = value2={2}", name, value1, value2);
    }
}

public class AcrossTapDbManager : MonoBehaviour {

	// Use this for initialization

	void Start () {
        
		Debug.Log ("AcrossTapDbManager start");
        TapDB.onStart("YOUR_TAPDB_APP_ID", "1", "v1.0", false);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is false when the app comes back to the foreground, so that case resumes the
        // session and the paused case stops it.
        if (!pauseStatus)
        {
			Debug.Log("AcrossTapDbManager onResume");
            TapDB.onResume();
        }
        else
        {
			Debug.Log("AcrossTapDbManager onStop");
            TapDB.onStop();
        }
    }

    void OnApplicationQuit()
    {
        TapDB.onStop();
		Debug.Log ("OnApplicationQuit");
    }
}
