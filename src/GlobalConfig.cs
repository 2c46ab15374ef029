/*
 * Keeps user settings for tutorial, music, sound effects and language, and persists them in
 * PlayerPrefs, with each boolean stored as 1 or 0 and the language as a string.
 */
using UnityEngine ;
using UnityEngine.SceneManagement ;

public class GlobalConfig : MonoBehaviour 
{
    public bool ShowTutorial = true ;
    public bool BGM          = true ;
    public bool SoundFX      = true ;

    public GlobalConfig()
    {
        // Languages[0] is the fallback when no language has been saved and when a name matches no
        // entry.
        Languages = new string[] { "KOR", "ENG" } ;
        Language  = Languages[0] ;
    }

    //
    // methods
    //

    public string[] Languages { get ; set ; }
    public string   Language  { get ; set ; }

    public void Save()
    {
        SaveBool( "ShowTutorial", ShowTutorial ) ;
        SaveBool( "BGM", BGM ) ;
        SaveBool( "SoundFX", SoundFX ) ;

        PlayerPrefs.SetString( "Language", Language ) ;
    }
    
    public void Load()
    {
        LoadBool( "ShowTutorial", ref ShowTutorial ) ;
        LoadBool( "BGM", ref BGM ) ;
        LoadBool( "SoundFX", ref SoundFX ) ;

        Language = PlayerPrefs.GetString( "Language", Languages[0] ) ;
    }

    private void SaveBool( string name, bool value )
    {
        PlayerPrefs.SetInt( name, value ? 1 : 0 ) ;
    }
    
    private void LoadBool( string name, ref bool variable )
    {
        // A missing key leaves the field at its initializer value, so a first run keeps those
        // defaults.
        if( PlayerPrefs.HasKey( name ) )
        {
            int value = PlayerPrefs.GetInt( name ) ;
            variable = ( 0 < value ) ? true : false ;
        }
    }    

    public int GetLanguageIndex()
    {
        for( int i = 0 ; i < Languages.Length ; ++i )
        {
            // Matching ignores case, so a stored "eng" and "ENG" map to the same index. No match
            // returns 0.
            if( Languages[i].Equals( Language, System.StringComparison.InvariantCultureIgnoreCase ) )
            {
                return i ;
            }
        }
        return 0 ;
    }
}
