/*
 * Keeps a registry of missions, each a bool-returning check with optional text, numbered in
 * registration order. A separate list holds the mission numbers currently running. After
 * StartMission, Update runs the check of each running mission that is not yet complete, every
 * frame, and records success permanently. ExecNextMissionAll and ExecNextMission replace the
 * running list with one mission, the first not yet completed. They return its number, or -1 when
 * none is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager: MonoBehaviour
{

    public delegate bool MissionMethod();  /**< ミッション実行メソッドのデリゲート宣言*/

    /// <summary>
    /// Keys are mission numbers 0..missionNumber-1, assigned in order by RegistryMission.
    /// </summary>
    private Dictionary<int, MissionMethod>  missionList 
        = new Dictionary<int, MissionMethod>();        /**< ミッション番号とメソッドのディクショナリ*/
    private Dictionary<int, bool> missionCompletedList
        = new Dictionary<int, bool>();                 /**< ミッション番号とミッション成否のディクショナリ*/
    /// <summary>
    /// Keys are running-slot indices and values are mission numbers. Only slots below
    /// execMissionNumber are read in Update; slots above it keep their old values when the list
    /// shrinks.
    /// </summary>
    private Dictionary<int, int> execMissionList
        = new Dictionary<int, int>();                 /**< 実行するミッション番号*/
    /// <summary>
    /// Filled only through RegistryMissionAddMissionColumn, keyed by mission number.
    /// </summary>
    private Dictionary<int, string> missionsColumn
        = new Dictionary<int, string>();              /**< ミッションのテキスト*/

    private int missionNumber       = 0;       /**< 登録してあるミッションの数（最大値：MAX_MISSION）*/
    private int execMissionNumber   = 0;        /**< 実行するミッションの数　（最大値：MAX_MISSION）*/
    [SerializeField]
    private bool isMission          = false;        /**< ゲーム開始時にミッション*/

    private enum MissionDefine{
        MAX_MISSION = 3,
    }


    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Nothing is checked until StartMission sets this flag, unless the Inspector sets it
        // first.
        if (isMission == false) return;
        //実行ミッションの数だけ
        for( int i = 0; i < execMissionNumber; i++ )
        {
            //ミッションの数を超えている場合はエラー
            if (execMissionList[i] > missionNumber)
            {
                Debug.Log("不明な値がミッションとして設定されています。");
                continue;
            }
            //要求ミッションが成功しているかどうか
            if (missionCompletedList[(execMissionList[i])] == false)
            {
                //ミッション実行
                var result  = missionList[(execMissionList[i])]();
                Debug.Log("ミッション成功かどうか確認中...");
                //ミッション成功
                if (result == true)
                {
                    // A true result is never reset, so a completed mission's check stops being
                    // called.
                    missionCompletedList[(execMissionList[i])] = result;
                    Debug.Log("ミッション成功!! : ミッション番号->" + execMissionList[i]);
                }
            }
        }
    }

    public void StartMission()
    {
        isMission  = true;
    }

    /** @brief ミッション要求のメソッドと文章を鑑み登録 */
    /*! @param   method     ミッション達成判定する関数
     *  @param   missionColumn   ミッション時に確認できる文
     */
    public void RegistryMissionAddMissionColumn(MissionMethod method, string missionColumn)
    {
        // The text is stored under the number the mission is about to receive, before
        // RegistryMission increments the counter.
        missionsColumn[missionNumber]   = missionColumn;
        RegistryMission(method);
    }

    /** @brief ミッション要求のメソッド登録 */
    /*! @param method ミッション達成判定する関数
    */
    public void RegistryMission(MissionMethod method)
    {
        missionList[missionNumber]             = method;
        // The post-increment gives the new mission the current count as its number, then raises
        // the count. Example: the first registration uses 0 and leaves missionNumber at 1.
        missionCompletedList[missionNumber++]  = false;

        Debug.Log("ミッション登録");
        Debug.Log(missionNumber);
    }

    /** @brief ミッションを消す(未実装) */
    void RemoveMission(int missionIndex)
    {
    }

    /** @brief 実行ミッションを消す(未実装) */
    void RemoveExecMission(int missionIndex)
    {
    }

    /** @brief 実行するミッション番号を登録 */
    public void RegistryExecuteMissionNumber(int[] execMissionNumbers, int missionNumber)
    {
        // The parameter missionNumber hides the field of the same name. Here it is the count of
        // entries to copy, and the array must hold at least that many.
        execMissionNumber   = missionNumber;
        Debug.Log("実行ミッション登録");
        Debug.Log(execMissionNumber);
        Debug.Log("実行ミッション番号");
		//ミッションの数だけ
        for( int i = 0; i < missionNumber; i++ )
        {
            execMissionList[i]  = execMissionNumbers[i];
            Debug.Log(execMissionList[i]);
        }
    }

    public int ExecNextMissionAll()
    {
        for(int i = 0; i < missionNumber;i++)
        {
            if (WhetherOrNotMissionSucceededAll(i) == true) { continue; }
            // Replaces the running list with this single mission, so slot 0 now holds mission i.
            RegistryExecuteMissionNumber(new int[] { i }, 1);
            return i;
        }
        return -1;
    }


    public int ExecNextMission()
    {
        // The loop runs over running-slot indices; each slot holds a mission number.
        for( int i = 0; i < execMissionNumber; i++ )
        {
            if (WhetherOrNotMissionSucceededExec(i) == true)
            {
                continue;
            }
            // The returned value is the mission number taken from the slot, not the slot index.
            RegistryExecuteMissionNumber(new int[] {execMissionList[i]}, 1);
            return execMissionList[i];
        }
        return -1;
    }

    /** @brief 登録してあるミッションの数 */
    /*! @return 登録してあるミッションの数 */
    public int GetMissionNumber()
    {
        return missionNumber;
    }

    /** @brief 実行ミッションの達成見込み */
    /*
    * @param index  実行ミッションのインデックス
    * @return 達成しているかどうか(true = 達成)
    */
    public bool WhetherOrNotMissionSucceededExec(int index)
    {
        // Translates the running-slot index into a mission number before looking up completion.
        return missionCompletedList[execMissionList[index]];
    }

    /***@brief 登録されている全ミッションの達成見込み */
    /*
     * @param index 登録してあるインデックス
     * @return 達成しているかどうか(true = 達成)
     */
    public bool WhetherOrNotMissionSucceededAll(int index)
    {
        return missionCompletedList[index];
    }


    public int GetExecutingMissionNumber()
    {
        return execMissionNumber;
    }

    public string  GetExecMissionColumns(int index)
    {
        // Works only for missions registered with text; a mission added through RegistryMission
        // alone has no entry here.
        return missionsColumn[execMissionList[index]];
    }
}
