/*
 * Registers three pin-count missions with their display text in Start, as numbers 0, 1 and 2, then
 * makes mission 0 the only running one. Each check reads pinSpawner.GetNowFramePinNum and succeeds
 * at 3, 10 or 30 or more. MissionManager calls the checks every frame until each returns true.
 */
using UnityEngine;

public class MissionStructer : MonoBehaviour {
    [SerializeField] private MissionManager  missionManager;
    [SerializeField] private pinSpawner pinSpawner;

    // Use this for initialization
    void Start () {

        missionManager.RegistryMissionAddMissionColumn(Break3PinsMission, "ピンを3本倒せ!!");
        missionManager.RegistryMissionAddMissionColumn(Break10PinsMission, "ピンを10本倒せ!!");
        missionManager.RegistryMissionAddMissionColumn(Break30PinsMission, "ピンを30本倒せ!!");

        // Must follow the registrations, because it refers to mission number 0, which
        // RegistryMission assigns to the first mission.
        missionManager.RegistryExecuteMissionNumber(new int[]{0}, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /** @brief ミッション:ピンを3本倒せ */
    bool Break3PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション1):倒れたピンの数"
            + pinSpawner.GetNowFramePinNum());
        // Uses >= so exactly 3 counts as success; the other two checks follow the same rule at 10
        // and 30.
        if (pinSpawner.GetNowFramePinNum() >= 3)
        {
            return true;
        }
        return false;
    }

    /** @brief ミッション:ピンを10本倒せ */
    bool Break10PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション2):倒れたピンの数"
            + pinSpawner.GetNowFramePinNum());
        if (pinSpawner.GetNowFramePinNum() >= 10)
        {
            return true;
        }
        return false;
    }

    /** @brief ミッション:ピンを30本倒せ */
    bool Break30PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション3):倒れたピンの数"
            + pinSpawner.GetNowFramePinNum());
        if (pinSpawner.GetNowFramePinNum() >= 30)
        {
            return true;
        }
        return false;
    }
}
