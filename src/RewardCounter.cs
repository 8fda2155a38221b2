using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A result counter. Once _startCounter is set it counts its Text from 0 to _earnedRewards over one
/// second, ends on the whole number and stops.
/// </summary>
public class RewardCounter : MonoBehaviour {

    public float _earnedRewards;
    public bool _startCounter;
    private float elapsed;

    void Update()
    {
        if (!_startCounter)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < 1f)
        {
            // Scaling the target works the same for a negative or zero one.
            GetComponent<Text>().text = ((int)(_earnedRewards * elapsed)).ToString();
            return;
        }
        GetComponent<Text>().text = ((int)_earnedRewards).ToString();
        _startCounter = false;
        elapsed = 0f;
    }
}
