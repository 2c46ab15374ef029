/*
 * Settings screen that toggles music and sound effects, picks the language from the global
 * config's list, and returns to the menu scene on the back button or Escape. Leaving the screen
 * saves the config. Every change writes straight into the global config and then redraws the
 * buttons and dropdown from it through RefreshFromConfig.
 */
using UnityEngine ;
using UnityEngine.UI ;
using UnityEngine.SceneManagement ;

using System.Collections.Generic ;

public class ConfigScene : MonoBehaviour
{
    public Sprite BGMOn ;
    public Sprite BGMOff ;
    public Sprite SoundFXOn ;
    public Sprite SoundFXOff ;

    private Button   m_bgm ;
    private Button   m_soundFX ;
    private Dropdown m_language ;
    
    void Awake()
    {
        Singleton.Init() ;

        // Clearing first drops any existing key handlers, so Escape here only leads to OnBack.
        GVar.KeyEvent.Clear() ;
        KeyEventDispatcher.Handler onKeyUp = new KeyEventDispatcher.Handler( OnKeyUp ) ;
        GVar.KeyEvent.Register( KeyCode.Escape, KeyEvent.eTypes.KeyUp, onKeyUp ) ;

        m_bgm     = GameObjectUtil.FindComponentInChildren<Button>( this, "BGM" ) ;
        m_soundFX = GameObjectUtil.FindComponentInChildren<Button>( this, "SoundFX" ) ;
        
        InitLanguage() ;
        RefreshFromConfig() ;
    }

    void InitLanguage()
    {
        m_language = GameObjectUtil.FindComponentInChildren<Dropdown>( this, "Language" ) ;

        List<Dropdown.OptionData> optionDataList = new List<Dropdown.OptionData>() ;

        foreach( string name in GVar.Config.Languages )
        {
            Dropdown.OptionData optionData = new Dropdown.OptionData() ;
            optionData.text = name ;
            optionDataList.Add( optionData ) ;
        }

        m_language.ClearOptions() ;
        m_language.AddOptions( optionDataList ) ;
        // This temporary 0 is replaced by the saved language's index when RefreshFromConfig runs
        // next in Awake.
        m_language.value = 0 ;
    }

    void OnKeyUp( KeyEvent key )
    {
        switch( key.Code )
        {
            case KeyCode.Escape:  OnKeyEsc() ;  break ;
        }
    }

    void OnKeyEsc()
    {
        OnBack() ;
    }

    public void OnBGM()
    {
        GVar.Sound.PlayClick() ;

        GVar.Config.BGM = !GVar.Config.BGM ;

        if( GVar.Config.BGM ) GVar.Sound.PlayBGM() ;
        else                  GVar.Sound.StopBGM() ;

        RefreshFromConfig() ;
    }

    public void OnSoundFX()
    {
        GVar.Sound.PlayClick( true ) ;

        GVar.Config.SoundFX = !GVar.Config.SoundFX ;

        RefreshFromConfig() ;
    }
    
    public void OnLanguageChanged( int value )
    {
        GVar.Sound.PlayClick() ;

        // The handler's argument is ignored, so the dropdown's current value picks the language,
        // and game data is reloaded for it.
        var languageName = GVar.Config.Languages[m_language.value] ;

        GVar.Config.Language = languageName ;
        GVar.Data.Load() ;

        RefreshFromConfig() ;
    }
    
    public void RefreshFromConfig()
    {
        m_bgm.image.sprite     = GVar.Config.BGM ? BGMOn : BGMOff ;
        m_soundFX.image.sprite = GVar.Config.SoundFX ? SoundFXOn : SoundFXOff ;

        // Listeners are detached while value is set, because the Dropdown value setter raises
        // onValueChanged, which would otherwise rerun OnLanguageChanged and reload data.
        m_language.onValueChanged.RemoveAllListeners() ;
        m_language.value = GVar.Config.GetLanguageIndex() ;
        m_language.onValueChanged.AddListener( OnLanguageChanged ) ;
    }

    public void OnBack()
    {
        GVar.Sound.PlayClick() ;

        GVar.Config.Save() ;

        SceneManager.LoadScene( "MenuScene" ) ;
    }
}
