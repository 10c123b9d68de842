/*
 * Animates a light every frame around the values it had at Start. Intensity, range and z position
 * each follow their own sine of time plus phase, with separate speed and amplitude settings.
 * Giving lights different phases keeps them out of step.
 */
using UnityEngine;

public class Flicker : MonoBehaviour
{
    public float phase;

    public float intensityRange = 1f;
    public float intensitySpeed = 1f;
    public float moveRange = 1f;
    public float moveSpeed = 1f;
    public float rangeRange = 1f;
    public float rangeSpeed = 1f;

    
    private Light l;
    private float startZDistance = -1f;
    private float startIntensity = 1f;
    private float startRange = 1f;

    // Use this for initialization
    void Start()
    {
        l = GetComponent<Light>();
        startRange = l.range;
        startIntensity = l.intensity;
        startZDistance = transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        moveLight(l,phase);
        changeIntensity(l,phase);
        changeRange(l,phase);
    }

    private void changeRange(Light light, float phase)
    {
        float r = startRange;
        // Example: startRange 10 with rangeRange 1 swings the range between 9 and 11.
        r += Mathf.Sin((Time.time + phase)*rangeSpeed) * rangeRange;
        light.range = r;
    }

    private void moveLight(Light l, float phase)
    {
        float z = startZDistance;

        z += Mathf.Sin((Time.time + phase)*moveSpeed)*moveRange;

        // x and y are kept, so the light only moves in depth.
        l.transform.position = new Vector3(l.transform.position.x,l.transform.position.y, z);
    }

    private void changeIntensity(Light l, float phase)
    {
        float intensity = startIntensity;

        // Swings by intensityRange around the start value: a start of 1 with a range of 1 goes
        // from 0 to 2.
        intensity += Mathf.Sin((Time.time+phase)*intensitySpeed) * intensityRange;

        l.intensity = intensity;
    }
}
