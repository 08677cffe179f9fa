/*
 * Reads an ordered scene list from the "Managers/SceneList" text resource and returns the scene
 * that follows the active one, so scenes can be stepped through in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using System.Collections.Generic;
using System.Linq;

public class ProfilerSceneManagement
{
    public static bool ProfileOnAwake;

    public static string GetNextScene()
    {
        string[] allScenes = GetAllScenes();

        string currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        int index = 0;
        for ( ; index < allScenes.Length; ++index )
        {
            if ( allScenes[index] == currentScene )
            {
                break;
            }
        }

        // If the active scene is not listed, index ends equal to the length, so an empty string is
        // returned. For example, with the list A, B, C: B active gives C, and C active gives an
        // empty string.
        int nextIndex = index + 1;

        if ( nextIndex < allScenes.Length )
        {
            return allScenes[nextIndex];
        }
        return string.Empty;
    }

    public static string[] GetAllScenes()
    {
        TextAsset scenesTxt = Resources.Load( "Managers/SceneList" ) as TextAsset;
        List<string> scenes = new List<string>();

        if ( scenesTxt != null )
        {
            string text = scenesTxt.text;

            // Deal with Windows/Unix newline characters 
            text = text.Replace( "\r\n", "*" );
            text = text.Replace( "\n", "*" );
            string[] allScenes = text.Split( '*' );

            for ( int i = 0; i < allScenes.Length; i++ )
            {
                // Blank lines, including one left by a trailing newline, produce empty entries
                // that are skipped.
                if ( string.IsNullOrEmpty( allScenes[i] ) )
                {
                    continue;
                }
                scenes.Add( allScenes[i] );
            }
        }
        return scenes.ToArray();
    }
}
