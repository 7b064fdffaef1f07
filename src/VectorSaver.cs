using System.Collections.Generic;
using UnityEngine;

/** @brief マウス座標を保存し、フリックの向きを求める */
public class VectorSaver : MonoBehaviour {

    private List<Vector3> vectorList = new List<Vector3>();    /**< 保存した座標*/

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /** @brief 保存した座標を初期化 */
    public void InitVectorList()
    {
        vectorList.Clear();
    }

    /** @brief 座標を保存 */
    /*
     * @param position 保存する座標
     */
    public void SavePosition(Vector3 position)
    {
        vectorList.Add(position);
    }

    /** @brief 最初に保存した座標から最後に保存した座標への向き */
    /*
     * @return 向き(保存した座標が2つ未満の場合はゼロ)
     */
    public Vector3 GetDirection()
    {
        if (vectorList.Count < 2)
        {
            return Vector3.zero;
        }
        return vectorList[vectorList.Count - 1] - vectorList[0];
    }
}
