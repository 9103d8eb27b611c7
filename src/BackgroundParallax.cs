/*
 * Shifts each background layer every frame by this object's movement since the last frame, scaled
 * separately for each layer, to give a parallax effect.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public Transform[] backgrounds; 
    private float[] parallaxScales; 
    public float smoothing;        

    private Vector3 previousCameraPosition;


    // Start is called before the first frame update
    void Start()
    {
        previousCameraPosition = transform.position;
        parallaxScales = new float[backgrounds.Length];

        for (int i = 0; i < parallaxScales.Length; i++)
        {
            // Each layer's scale is the negative of its starting x position, so a layer at x = 5
            // gets -5 and a layer at x = 0 never moves.
            parallaxScales[i] = backgrounds[i].position.x * -1;
        } 
    }

    // Update is called once per frame
    void LateUpdate()
    {

        for (int i = 0; i < backgrounds.Length; i++)
        {
            // Camera delta times scale over smoothing: the camera moves +1 in x, the scale is -5
            // and smoothing is 10, so the layer moves (-1) * (-0.5) = +0.5.
            Vector3 parallax = (previousCameraPosition - transform.position) * (parallaxScales[i] / smoothing);
            backgrounds[i].position = new Vector3(backgrounds[i].position.x + parallax.x, backgrounds[i].position.y + parallax.y, backgrounds[i].position.z);
        }

        // Stored after all layers move, so the next frame applies only that frame's camera
        // movement.
        previousCameraPosition = transform.position;
    }
}
