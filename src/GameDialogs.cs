using UnityEngine;

/// <summary>
/// The level's end dialogs, hidden until the car crashes or the last objective is met.
/// </summary>
public class GameDialogs : MonoBehaviour
{
    public static GameDialogs instance;
    public GameObject failedDialog;
    public GameObject completeDialog;

    void Awake()
    {
        instance = this;
        failedDialog.SetActive(false);
        completeDialog.SetActive(false);
    }

    public void Dia_Failed()
    {
        failedDialog.SetActive(true);
    }

    public void Dia_Complete()
    {
        completeDialog.SetActive(true);
    }
}
