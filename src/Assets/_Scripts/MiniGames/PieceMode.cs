using UnityEngine;

public class PieceMode : MonoBehaviour
{
    public int PieceIndex;
    public bool isFinished;
    // Use this for initialization
    void Start()
    {
        // Reset on Start. PieceCollision sets this to true once the piece is matched.
        isFinished = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
