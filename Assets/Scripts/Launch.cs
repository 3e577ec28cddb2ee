using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
    }
}


public class LaunchSec : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays this object's audio source whenever any collider enters its trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        audio.Play();
    }
}
