using UnityEngine;
using Cinemachine;

public class CameraLogic : MonoBehaviour
{
    public Granny granny;
    private CinemachineVirtualCamera cinemachine;
    private CinemachineFramingTransposer composer;

    // Start is called before the first frame update
    void Start()
    {
        cinemachine = gameObject.GetComponent<CinemachineVirtualCamera>();
        composer = cinemachine.GetCinemachineComponent<CinemachineFramingTransposer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Puts granny at 20% of the screen width when facing right, leaving more view ahead of
        // her.
        if (granny.facingRight)
        { 
            composer.m_ScreenX = 0.2f;
        }
        else
        {
            // Mirror of the right-facing framing, so the space ahead is on the left.
            composer.m_ScreenX = 0.8f;
        }
    }
}
