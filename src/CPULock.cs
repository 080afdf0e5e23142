/*
 * Lets the player click a CPU lock lever open or shut, but only while a CPU sits in its socket and
 * no heat sink is on it. Locking enables the heat sink interface, and unlocking disables it.
 */
using UnityEngine;
public class CPULock : MonoBehaviour
{
    public PartInterface cpuSocket;
    public PartInterface heatSinkInterface;
    public bool locked = false;

    // Use this for initialization
    void Start()
    {
        // A lever preset as locked is locked again at start, so the heat sink interface and the
        // texture match the flag from the first frame.
        if (locked)
            Lock();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (cpuSocket.IsPartInstalled() && !heatSinkInterface.IsPartInstalled())
        {
            if (locked)
                Unlock();
            else
                Lock();
        }
    }

    void Lock()
    {
        locked = true;
        heatSinkInterface.EnableIfHeatSinkInterface();
        // Offset 0 shows the locked half of the texture and offset 0.5 shows the other half.
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
    }

    void Unlock()
    {
        locked = false;
        heatSinkInterface.DisableIfHeatSinkInterface();
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
    }
}
