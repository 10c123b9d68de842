/*
 * Each physics step places the object on a loop around its start position. x and z follow the sine
 * of time, and y follows the cosine, each scaled by its range. Equal x and y ranges trace a circle
 * every 2π ≈ 6.28 seconds.
 */
using UnityEngine;

public class FloatDecoration : MonoBehaviour
{
    public Vector3 startPos;
    public float floatXRange;
    public float floatYRange;
    public float floatZRange;
    public float floatSpeed;

    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
    }

    void FixedUpdate()
    {
        Vector3 v = transform.position;
        v.x = startPos.x + floatXRange * Mathf.Sin(Time.time);
        v.y = startPos.y + floatYRange * Mathf.Cos(Time.time);
        v.z = startPos.z + floatZRange * Mathf.Sin(Time.time);
        this.transform.position = v;
    }
}
