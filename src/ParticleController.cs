/*
 * Sets a particle system's renderer sorting order from a chosen layer on Awake. When the object is
 * disabled, it either destroys the object or stops and clears the system.
 */
using UnityEngine;
using EscapeEngine;

public class ParticleController : MonoBehaviour {
    private ParticleSystem currentParticleSystem;

    public enum LayerPosition
    {
        baseLayer = 0,
        baseLayerHigher = 1,
        baseLayerTheHighest = 2,

        popUpLayer = 3,
        popUpLayerHigher = 4,
        popUpLayerTheHighest = 5,

        inventoryLayer = 6,
        inventoryLayerHigher = 7,

        UILayer = 8
    }
    
    public bool removeWhenDisable = true;
    public bool hideWhenDisable = false;

    [SerializeField]
    LayerPosition currentLayer = LayerPosition.baseLayerHigher;

    void Awake()
    {
        currentParticleSystem = gameObject.GetComponent<ParticleSystem>();
        
		// The enum value becomes the sorting order directly, e.g. popUpLayer gives 3.
		currentParticleSystem.GetComponent<Renderer>().sortingOrder = (int)currentLayer;
    }

    void OnDisable()
    {
        // removeWhenDisable takes priority over hideWhenDisable; with both false, disabling leaves
        // the particle system as it is.
        if (removeWhenDisable)
        {
            Destroy(gameObject);
        }
        else if (hideWhenDisable)
        {
            currentParticleSystem.Stop(true);
            currentParticleSystem.playOnAwake = false;
            currentParticleSystem.enableEmission = false;
            currentParticleSystem.Clear();
        }
    }
}
