/*
 * Each physics step turns the object about each axis by its range times sin(deltaTime); with
 * deltaTime 0.02, that is about 0.02 × range degrees per step.
 */
using UnityEngine;

public class RotateDecoration : MonoBehaviour
{
    public Vector3 originalRotation = new Vector3(0f, 0f, 0f);
    public float rotateXRange;
    public float rotateYRange;
    public float rotateZRange;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        this.transform.Rotate(new Vector3(rotateXRange * Mathf.Sin(Time.deltaTime), rotateYRange * Mathf.Sin(Time.deltaTime), rotateZRange * Mathf.Sin(Time.deltaTime)));
    }
}
