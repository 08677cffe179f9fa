/*
 * Holds a single automation module, built from the command line by Setup, and forwards each Update
 * to it; before Setup, or when there is no module, Update does nothing.
 */
using UnityEngine;

public static class Automation
{
    // Module management
    private static AutomationModule   _automationModule;
    
    // Setup and update

    static Automation()
    {
    }

    public static void Setup()
    {
        _automationModule = AutomationModule.FromCommandLine();
    }

    public static void Update(float elapsedTime)
    {
        if (_automationModule != null)
        {
            _automationModule.Update(elapsedTime);
        }
    }
}
