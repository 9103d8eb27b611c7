using UnityEngine;

public class Hazard : MonoBehaviour
{
    private Granny granny;

    // Start is called before the first frame update
    void Start()
    {
        granny = FindObjectOfType<Granny>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //Finish game (death)
            LevelData.levelData.GameOver();
        }
    }
}
