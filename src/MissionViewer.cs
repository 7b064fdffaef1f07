/*
 * Shows the text of a running mission in a UI Text every frame, and shows or hides its own
 * GameObject. Start also turns on mission checking in MissionManager and binds the mission button
 * input to hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionViewer : MonoBehaviour {
    [SerializeField] private MissionManager missionManager;
    [SerializeField] private Text missionColumn;
    [SerializeField] private InputManager inputManager;

    /// <summary>
    /// Running-slot index whose text is shown; it stays 0 unless ChangeMissionIndex sets it.
    /// </summary>
    private int missionIndex = 0;
	// Use this for initialization
	void Start () {

        missionManager.StartMission();
        inputManager.SetExecInputMissionWidgetButton(CloseMission);
	}
	
	// Update is called once per frame
	void Update () {
        WriteMissionColumn();
	    
	}
    private void WriteMissionColumn()
    {
        // Hiding the object stops this refresh, since Update runs only while it is active.
        missionColumn.text  = missionManager.GetExecMissionColumns(missionIndex);
    }

    public  void ChangeMissionIndex(int index)
    {
        missionIndex    = index;
    }

    /** @brief ミッション開始処理 */
    public void ShowMission()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseMission()
    {
        this.gameObject.SetActive(false);
    }
}
