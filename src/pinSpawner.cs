/*
 * Keeps the lane's pins. Start records each pin's position as its reset point. The count methods
 * treat a pin tilted more than 45 degrees from upright as down. RelocatePin and RespawnPin first
 * add the pins now down to a running total, then stand pins again. GetNowFramePinNum adds that
 * total to the pins down now, so it counts every pin downed since the scene was built.
 */
using UnityEngine;

/** @brief レーンのピンを管理 : 倒れたピンを数え、並べ直し、出し直す */
public class pinSpawner : MonoBehaviour {

    private const float COLLAPSED_ANGLE = 45.0f;   /*!<これより傾いたピンは倒れている*/

    [SerializeField] private GameObject[] pins;
    private Vector3[] pinPositions;     /*!<ピンの初期位置*/
    private int collapsedPinNum = 0;    /*!<ゲームで倒したピンの合計(並べ直した分)*/

	// Use this for initialization
	void Start () {
        // Start must have run before RelocatePin or RespawnPin, since both read pinPositions when
        // they reset a pin.
        pinPositions = new Vector3[pins.Length];
        for (int i = 0; i < pins.Length; i++)
        {
            pinPositions[i] = pins[i].transform.position;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /** @brief ピンが倒れているかどうか */
    private bool IsCollapsed(GameObject pin)
    {
        return Vector3.Angle(pin.transform.up, Vector3.up) > COLLAPSED_ANGLE;
    }

    /** @brief レーン上のピンを数える */
    /*
     * @param collapsed true = 倒れたピン、false = 立っているピン
     */
    private int CountPins(bool collapsed)
    {
        int num = 0;
        foreach (GameObject pin in pins)
        {
            // Inactive pins are left out of both counts. So a pin hidden by RelocatePin is not
            // counted again, once it is already in collapsedPinNum.
            if (pin.activeSelf && IsCollapsed(pin) == collapsed)
            {
                num++;
            }
        }
        return num;
    }

    /** @brief 立っているピンの数 */
    public int GetStandPins()
    {
        return CountPins(false);
    }

    /** @brief 倒れているピンの数 */
    public int GetCollapsedPins()
    {
        return CountPins(true);
    }

    /** @brief ゲームで倒したピンの数(今倒れているピンを含む) */
    public int GetNowFramePinNum()
    {
        return collapsedPinNum + GetCollapsedPins();
    }

    /** @brief 投球の間 : 倒れたピンを片付け、立っているピンを並べ直す */
    public void RelocatePin()
    {
        // Example: with 7 pins down, the total grows by 7, those 7 are hidden, and the 3 standing
        // pins are set back upright at their start points.
        collapsedPinNum += GetCollapsedPins();
        for (int i = 0; i < pins.Length; i++)
        {
            if (IsCollapsed(pins[i]))
            {
                pins[i].SetActive(false);
            }
            else
            {
                ResetPin(i);
            }
        }
    }

    /** @brief 新しいラウンド : 全てのピンを出し直す */
    public void RespawnPin()
    {
        // Pins hidden earlier are still inactive here, so only pins knocked since the last
        // relocation are added before every pin is shown and reset.
        collapsedPinNum += GetCollapsedPins();
        for (int i = 0; i < pins.Length; i++)
        {
            pins[i].SetActive(true);
            ResetPin(i);
        }
    }

    /** @brief ピンを初期位置に立てる */
    private void ResetPin(int index)
    {
        pins[index].transform.position = pinPositions[index];
        pins[index].transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }
}
