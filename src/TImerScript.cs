using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission clock. While startCounter is on it counts _thetimetaken up and shows the time left
/// as m:ss; at zero it stops and shows the time-out panel.
/// </summary>
public class TImerScript : MonoBehaviour {

    public bool startCounter;
    public float _thetimetaken;
    private int missionSeconds;

    void Update()
    {
        if (!startCounter)
        {
            return;
        }
        _thetimetaken += Time.deltaTime;
        ShowTimeLeft();
        if (_thetimetaken >= missionSeconds)
        {
            startCounter = false;
            PlayManager.instance.TimeOutPanel.SetActive(true);
        }
    }

    public void ConvertSecondsToMinutes(int seconds)
    {
        missionSeconds = seconds;
        _thetimetaken = 0f;
        ShowTimeLeft();
    }

    void ShowTimeLeft()
    {
        // Whole seconds left, so 65 reads "1:05".
        int left = Mathf.FloorToInt(Mathf.Max(0f, missionSeconds - _thetimetaken));
        GetComponent<Text>().text = (left / 60) + ":" + (left % 60).ToString("00");
    }
}
