using UnityEngine;
using System.Collections.Generic;


public class IOSparks : MonoBehaviour
{
    static List<IOSparks> sparksList = new List<IOSparks>();

    Renderer rnd;
    float startTime;
    static int sparksNumber = 0;
    public static void GetSparks(Vector3 position, Vector3 direction)
    {
        // Takes pooled sparks in turn, so a spark still showing may be moved; throws if no spark
        // has joined yet.
        sparksList[sparksNumber].transform.position = position;
        sparksList[sparksNumber].transform.LookAt(position + direction, Vector3.up);
        sparksList[sparksNumber].gameObject.SetActive(true);
        sparksNumber++;
        if (sparksNumber >= sparksList.Count)
        {
            sparksNumber = 0;
        }
    }

    // Use this for initialization
    void Start()
    {
        rnd = GetComponent<Renderer>();
        // Joins the pool in Start, so a spark never active is never reused.
        sparksList.Add(this);
    }

    void OnDestroy()
    {
        // Leaves the pool with its scene, so a later scene's sparks are taken from the first.
        sparksList.Remove(this);
        sparksNumber = 0;
    }

    void OnEnable()
    {
        if (rnd == null)
        {
            rnd = GetComponent<Renderer>();
        }
        startTime = Time.time;
        // Restarts the shader's animation on each reuse.
        rnd.material.SetFloat("_StartTime", startTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - startTime >= 1.5f)
        {
            startTime = Time.time;
            rnd.material.SetFloat("_StartTime", startTime);
            gameObject.SetActive(false);
        }
    }
}
