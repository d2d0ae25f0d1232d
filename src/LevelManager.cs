/*
 * Page manager that starts resource preloading as soon as the base page has started.
 */
using UnityEngine;

public class LevelManager : BasePageManager {

    public UIController uiController;
    
    protected override void Start()
    {
        base.Start();
        
        StartPreLoad();
    }

    protected override void PreLoadComplete()
    {
        base.PreLoadComplete();
    }
}
