/*
 * Plain container for audio, cursor, display and card-filter settings. They are written under
 * fixed keys and read back with defaults from Options for any missing key. Loading is true while
 * Load assigns the fields and false afterwards.
 */
using PlayerIOClient;

public class PlayerOptionsData
{
    public float SFXVolume;
    public float VOVolume;
    public float MusicVolume;
    public float CursorSpeed;
    public float GraphicsSafeFrame;
    public int PreferredCardFilter;
    public int GraphicsQuality;

    public bool Loading;

    public void Save(DatabaseObject options)
    {
        // The key strings mix casing ("sfxVolume", "PreferredCardFilter"), so Save and Load must
        // use exactly the same strings.
        options.Set("sfxVolume", SFXVolume);
        options.Set("voVolume", VOVolume);
        options.Set("musicVolume", MusicVolume);
        options.Set("cursorSpeed", CursorSpeed);
        options.Set("PreferredCardFilter", PreferredCardFilter);
        options.Set("graphicsSafeFrame", GraphicsSafeFrame);
        options.Set("graphicsQuality", GraphicsQuality);
    }

    public void Load(DatabaseObject options)
    {
        Loading = true;
        SFXVolume = options.GetFloat("sfxVolume", Options.DefaultSFXVolume);
        VOVolume = options.GetFloat("voVolume", Options.DefaultVOVolume);
        MusicVolume = options.GetFloat("musicVolume", Options.DefaultMusicVolume);
        CursorSpeed = options.GetFloat("cursorSpeed", Options.DefaultCursorSpeed);
        // The card filter defaults to 0 rather than to an Options value.
        PreferredCardFilter = options.GetInt("PreferredCardFilter", 0);
        GraphicsSafeFrame = options.GetFloat("graphicsSafeFrame", Options.DefaultGraphicsSafeFrame);
        GraphicsQuality = options.GetInt("graphicsQuality", Options.DefaultGraphicsQuality);
        Loading = false;
    }
}
