/*
 * Passes a camera lookup to four background objects: for each of bg1–bg4 it calls FindCamera on
 * the ParallaxLayer component and, separately, on the BackGround component, skipping whichever is
 * absent.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour
{
    public GameObject bg1;
    public GameObject bg2;
    public GameObject bg3;
    public GameObject bg4;

    public void FindCameraInChil()
    {
        if(bg1.GetComponent<ParallaxLayer>() != null)
        bg1.GetComponent<ParallaxLayer>().FindCamera();

        if(bg2.GetComponent<ParallaxLayer>() != null)
        bg2.GetComponent<ParallaxLayer>().FindCamera();

        if(bg3.GetComponent<ParallaxLayer>() != null)
        bg3.GetComponent<ParallaxLayer>().FindCamera();

        if(bg4.GetComponent<ParallaxLayer>() != null)
        bg4.GetComponent<ParallaxLayer>().FindCamera();

        // These run only after all four ParallaxLayer calls, and an object carrying both
        // components receives both calls.
        if(bg1.GetComponent<BackGround>() != null)
        bg1.GetComponent<BackGround>().FindCamera();

        if(bg2.GetComponent<BackGround>() != null)
        bg2.GetComponent<BackGround>().FindCamera();

        if(bg3.GetComponent<BackGround>() != null)
        bg3.GetComponent<BackGround>().FindCamera();

        if(bg4.GetComponent<BackGround>() != null)
        bg4.GetComponent<BackGround>().FindCamera();
    }
}
