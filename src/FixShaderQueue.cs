/*
 * Raises a render queue by AddQueue at start: the renderer's shared material, or, without a
 * renderer, the projector's material a tenth of a second later.
 */
using UnityEngine;
public class FixShaderQueue : MonoBehaviour {
    public int AddQueue = 1;
    void Start () {
        if (GetComponent<Renderer>()!= null)
            GetComponent<Renderer>().sharedMaterial.renderQueue += AddQueue;
        else
            Invoke("SetProjectorQueue", 0.1f);

    }
    void SetProjectorQueue ()
    {
        GetComponent<Projector>().material.renderQueue += AddQueue;
    }

    void Update () {

    }

}
