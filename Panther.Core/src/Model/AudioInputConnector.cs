
/*
 * Holds an input connector's audio enable, level and mute in the property store inherited from
 * InputConnector. The constructor seeds all three with forced writes, so each getter's cast finds
 * a value of the matching type before any setter runs.
 */
namespace Panther.Core.Model;

public abstract class AudioInputConnector : InputConnector, IAudioInputConnector
{
    public AudioInputConnector()
    {
        SetValue(AudioEnable.On, nameof(AudioEnable), force: true);
        SetValue(0, nameof(AudioLevel), force: true);
        SetValue(AudioMute.Off, nameof(AudioMute), force: true);
    }
    /// <summary>
    /// False when no configuration is attached; otherwise it follows the system setting.
    /// </summary>
    public bool CanAudioEnable
    {
        get
        {
            return Configuration?.SystemSettings.SupportsAudioEnabled ?? false;
        }
    }

    public AudioEnable AudioEnable
    {
        get
        {
            return (AudioEnable)GetValue(nameof(AudioEnable));
        }
        set
        {
            this.SetValue(value, nameof(AudioEnable));
        }
    }

    public int AudioLevel
    {
        get
        {
            return (int)GetValue(nameof(AudioLevel));
        }
        set
        {
            this.SetValue(value, nameof(AudioLevel));
        }
    }

    public AudioMute AudioMute
    {
        get
        {
            return (AudioMute)GetValue(nameof(AudioMute));
        }
        set
        {
            SetValue(value, nameof(AudioMute));
        }
    }
}
