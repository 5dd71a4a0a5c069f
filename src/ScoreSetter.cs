using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreSetter : MonoBehaviour
{
    // Start is called before the first frame update
    public Text txt;
    public GameObject cc;
    public int score;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The 6 offsets the player's start position so the score begins near zero. Convert.ToInt32
        // rounds to even, so 7.5 gives 8 and the score shows 2.
        score = Convert.ToInt32(cc.transform.position.x) - 6;
        txt.text = score.ToString();
    }

}
