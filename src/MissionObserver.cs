/*
 * After each turn, checks whether the mission in running slot 0 is complete. If so, it switches to
 * the first uncompleted registered mission and shows the viewer, or loads the Title scene when
 * none are left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionObserver : MonoBehaviour {

    [SerializeField] MissionManager missionManager;
    [SerializeField] MissionViewer  missionViewer;
    private int missionIndex    = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public  void ExecCheckMission()
    {
        //実行中のミッションが達成された場合
        if (CheckMission(0))
        {

            missionIndex    = missionManager.ExecNextMissionAll();
            if (missionIndex == -1)
            {
                Debug.Log("実行する必要のあるミッション終了");
                SceneManager.LoadScene("Title");
            }
            else
            {
                missionViewer.ShowMission();
            }
        }
    }

    private bool CheckMission(int index)
    {
        // Always passed 0 above, which after ExecNextMissionAll is the only running slot.
        return missionManager.WhetherOrNotMissionSucceededExec(index);
    }
}
