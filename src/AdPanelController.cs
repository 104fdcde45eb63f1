/*
 * Shows or hides an ad banner background sprite to match GameManager's ads flag, setting its top
 * and bottom anchor offsets each time. Init subscribes to OnAdChanged once, whichever of Start or
 * OnEnable runs first, and OnDestroy unsubscribes.
 */
using UnityEngine;
using EscapeEngine;

public class AdPanelController : MonoBehaviour 
{

    public UISprite adBanerBG;
    private GameManager manager;
    private bool wasInit;

    private void Start()
    {
        Init();
    }

    private void OnDestroy()
    {
        if (manager != null && !manager.Equals(null))
        {
            manager.OnAdChanged -= UpdateAdState;
        }
    }

    private void OnEnable()
    {
        Init();
        UpdateAdState();
    }
    
    private void Init() 
    {
        // Guards against a second subscription, since OnEnable can run before Start and again
        // after every re-enable.
        if(wasInit)
            return;
        
        manager = GameManager.Instance;
        manager.OnAdChanged += UpdateAdState;
        
        wasInit = true;
    }

    private void UpdateAdState()
    {
        if (manager.bIsAdsEnabled)
        {
            adBanerBG.topAnchor.absolute = 98;
            adBanerBG.bottomAnchor.absolute = -3;

            adBanerBG.enabled = true;
            adBanerBG.UpdateAnchors();
        }
        else
        {
            adBanerBG.topAnchor.absolute = -1;
            adBanerBG.bottomAnchor.absolute = -3;

            adBanerBG.UpdateAnchors();

            adBanerBG.enabled = false;
        }
    }

}
