/*
 * Loads the scene named Game when the assigned button is clicked; the listener is attached in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartButton : MonoBehaviour
{
    [SerializeField] private Button gameStartButton;
    // Use this for initialization
    void Start()
    {
        gameStartButton.onClick.AddListener(ChangeScene);
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene("Game");
    }
}
