/*
 * Shrinks and lifts this object while ads are enabled and restores it when they are off, following
 * GameManager's OnAdChanged event. Init runs once, from either Start or OnEnable, and records the
 * base scale plus a scale factor picked from the screen's aspect ratio. A two-value state keeps
 * the shrink and lift from being applied twice or undone twice.
 */
using UnityEngine;
using EscapeEngine;

public class UISizeWithAdController : MonoBehaviour 
{
    [SerializeField] private Vector3 scaleVector = new Vector3(0.9f, 0.9f, 0.9f);
    [SerializeField] private float scaleDY = 50f;

    /// <summary>
    /// Stays 1 when the aspect ratio is not within 0.08 of any of the four proportions.
    /// </summary>
    private float scaleFactor = 1f;

    private float scaleProportion1 = 1.3f, scaleProportion2 = 1.5f, scaleProportion3 = 1.6f, scaleProportion4 = 1.7f;

    enum ObjectScaleState
    {
        state_NotScaled = 0,
        state_Scaled = 1
    }

    private ObjectScaleState scaleState;
    private GameObject scaleObject;

    private Vector3 baseScale;

    private bool wasInit;
    private GameManager manager;

    private void Start()
    {
        Init();
    }

    private void OnDestroy()
    {
        if (manager != null && !manager.Equals(null))
        {
            manager.OnAdChanged -= CheckAdAndScaleIfNeed;
        }
    }

    private void OnEnable()
    {
        Init();
        CheckAdAndScaleIfNeed();
    }

    private void Init()
    {
        if(wasInit)
            return;

        scaleObject = gameObject;

        manager = GameManager.Instance;

        baseScale = scaleObject.transform.localScale;

        scaleState = ObjectScaleState.state_NotScaled;

        SetScreenProportions();

        manager.OnAdChanged += CheckAdAndScaleIfNeed;

        wasInit = true;
    }

    private void CheckAdAndScaleIfNeed()
    {
        if (manager.bIsAdsEnabled && scaleState == ObjectScaleState.state_NotScaled)
        {
            // For example, at a factor of 1.15 the scale becomes 0.9×1.15 = 1.035 on each axis and
            // the lift is 50×1.15 = 57.5 units.
            scaleObject.transform.localScale = scaleVector * scaleFactor;
            scaleObject.transform.localPosition += Vector3.up * scaleDY * scaleFactor;
            scaleState = ObjectScaleState.state_Scaled;
        }
        else if (manager.bIsAdsEnabled == false && scaleState == ObjectScaleState.state_Scaled)
        {
            Debug.Log("Check SCALE !!!");
            scaleObject.transform.localPosition += Vector3.down * scaleDY * scaleFactor;
            // Scale returns to the value captured in Init, while the position has the same lift
            // subtracted again.
            scaleObject.transform.localScale = baseScale;
            scaleState = ObjectScaleState.state_NotScaled;
        }
    }

    void SetScreenProportions()
    {
        // Width divided by height; the checks run in order and the first ratio within 0.08 wins,
        // so 1.55 matches 1.5 (factor 1.15) rather than 1.6.
        float actualProportion = (float)Screen.width / Screen.height;
        
        if (Mathf.Abs(actualProportion - scaleProportion1) <= 0.08f)
        {
            scaleFactor = 1.20f;
        }
        else if (Mathf.Abs(actualProportion - scaleProportion2) <= 0.08f)
        {
            scaleFactor = 1.15f;
        }
        else if (Mathf.Abs(actualProportion - scaleProportion3) <= 0.08f)
        {
            scaleFactor = 1.05f;
        }
        else if (Mathf.Abs(actualProportion - scaleProportion4) <= 0.08f)
        {
            scaleFactor = 1f;
        }
    }
}
