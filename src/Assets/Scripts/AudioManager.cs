/*
 * Plays the game's music, ambient loops and sound effects from arrays of AudioSources set in the
 * Inspector, through one static instance. Start picks the music, ambient and footstep indexes from
 * the active scene's name. Update then keeps the chosen music and ambient source running while
 * playBGM and playAmbinet are true, and stops every source in a group when its flag is false.
 * Effects can fade with their distance from the player, and each play gets a small random pitch
 * change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake. A later AudioManager destroys the earlier one's GameObject and takes its
    /// place, so the newest loaded instance wins.
    /// </summary>
    public static AudioManager instance;
    /// <summary>
    /// Hearing range for positioned effects. Beyond this distance they are not played, and inside
    /// it their volume falls linearly toward zero as distance approaches it.
    /// </summary>
    [SerializeField] private float sfxMinDistance;

    [Header("Foot Sound Index")]
    public int footSoundIndex; // Change by FootSteps

    [Header("SFX")]
    [SerializeField] private AudioSource[] sfxs;
    /// <summary>
    /// Base pitch and volume of each effect, copied from sfxs in Start so that each play starts
    /// from the base and not from the last randomized or faded value.
    /// </summary>
    [SerializeField] private float[] sfxPitchs;
    [SerializeField] private float[] sfxVolumes;

    [Header("BGM")]
    [SerializeField] private AudioSource[] bgms;
    public int bgmIndex; // Change by AudioManager

    public bool playBGM; // Change by AudioManager

    [Header("Failed BGM")]
    [SerializeField] private AudioSource failedBGM;

    [Header("Ambinet")]
    [SerializeField] private AudioSource[] ambinets;
    /// <summary>
    /// A value of -1 means no ambient loop. Update plays nothing while it stays negative, which is
    /// the case in any scene not listed in InitParamsBySceneName.
    /// </summary>
    [SerializeField] private int ambinetIndex;
    public bool playAmbinet;


    #region Basic Functions

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    private void Start()
    {
        ambinetIndex = -1;
        // Only the main menu starts with music on. In every other scene, music and ambient start
        // off until playBGM or playAmbinet is set true from outside this method.
        if (SceneManager.GetActiveScene().name == "Main Menu") playBGM = true;
        else
        {
            playBGM = false;
            playAmbinet = false;
        }

        InitSFXInfos();
        InitParamsBySceneName();
    }

    private void Update()
    {
        // Runs every frame, so clearing playBGM silences all music within one frame, and a track
        // that ends is started again, which makes it loop.
        if (!playBGM)
        {
            StopAllBGM();
        }
        else if (!bgms[bgmIndex].isPlaying)
        {
            PlayBGM(bgmIndex);
        }

        if (!playAmbinet)
        {
            StopAllAmbinet();
        }
        else if(ambinetIndex >= 0)
        {
            if (!ambinets[ambinetIndex].isPlaying)
            {
                PlayAmbinet(ambinetIndex);
            }
        }
    }

    private void InitParamsBySceneName()
    {
        string _sceneName = SceneManager.GetActiveScene().name;

        // Scene names must match exactly. An unlisted scene keeps the current bgmIndex and
        // footSoundIndex and leaves ambinetIndex at -1.
        switch (_sceneName)
        {
            case "Whispering Meadows":
                bgmIndex = 1;
                footSoundIndex = 5;
                ambinetIndex = 0;
                break;

            case "Ancient Battlefield":
                bgmIndex = 0;
                footSoundIndex = 5;
                ambinetIndex = 1;
                break;

            case "Castle Mystery":
                bgmIndex = 2;
                footSoundIndex = 6;
                ambinetIndex = 1;
                break;

            case "Place of Cultivation":
                bgmIndex = 3;
                footSoundIndex = 5;
                ambinetIndex = 1;
                break;

            case "The End":
                bgmIndex = 5;
                footSoundIndex = 6;
                ambinetIndex = 1;
                break;

            case "Depths of the Mountains":
                bgmIndex = 4;
                footSoundIndex = 5;
                ambinetIndex = 0;
                break;
        }
    }

    #endregion

    #region SFX Functions

    private void InitSFXInfos()
    {
        sfxPitchs = new float[sfxs.Length];
        sfxVolumes = new float[sfxs.Length];

        for (int i = 0; i < sfxs.Length; i++)
        {
            sfxPitchs[i] = sfxs[i].pitch;
            sfxVolumes[i] = sfxs[i].volume;
        }
    }

    public void PlaySFX(int _sfxIndex, Transform _source = null)
    {

        // An effect that is already sounding is neither restarted nor overlapped.
        if (sfxs[_sfxIndex].isPlaying) return;

        // Resets to the base volume before fading, so attenuation does not build up across calls.
        sfxs[_sfxIndex].volume = sfxVolumes[_sfxIndex];

        if (_source != null)
        {
            // Decrease the sound volume when the sound source is far away
            float _distance = Vector2.Distance(PlayerManager.instance.player.playerCenterTransform.position, _source.position);

            // if the distance is too far, don't generate sound
            if (_distance >  sfxMinDistance) return;
            // Example: with sfxMinDistance 10 and the source 4 units away, volume becomes base ×
            // (1 − 0.4), which is 60% of base.
            sfxs[_sfxIndex].volume *= (1 - _distance / sfxMinDistance);
        }
        if (_sfxIndex < sfxs.Length)
        {
            // Float Random.Range keeps the pitch within 0.1 of the stored base, so repeated
            // effects sound slightly different.
            sfxs[_sfxIndex].pitch = sfxPitchs[_sfxIndex] + Random.Range(-.1f, .1f);
            sfxs[_sfxIndex].Play();
        }
    }

    /// <summary>
    /// For sources outside sfxs. A playing sound is cut and restarted with base volume 0.7 and a
    /// caller-given base pitch. _source is dereferenced unconditionally, so it must not be null.
    /// </summary>
    public void PlaySFX(AudioSource _sound, Transform _source, float _pitch)
    {

        if (_sound.isPlaying)
        {
            _sound.Stop();
        }

        _sound.pitch = _pitch + Random.Range(-.1f, .1f);
        _sound.volume = 0.7f;

        // Decrease the sound volume when the sound source is far away
        float _distance = Vector2.Distance(PlayerManager.instance.player.playerCenterTransform.position, _source.position);

        // if the distance is too far, don't generate sound
        if (_distance > sfxMinDistance) return;
        // If the source was beyond sfxMinDistance, the early return above leaves this sound
        // stopped and silent.
        _sound.volume *= (1 - _distance / sfxMinDistance);

        _sound.Play();
    }

    public void StopSFX(int _sfxIndex)
    {
        if (_sfxIndex < sfxs.Length)
        {
            sfxs[_sfxIndex].Stop();
        }
    }
    #endregion

    #region BGM Functions

    public void PlayRandomBGM()
    {
        // Integer Random.Range excludes its upper bound, so the pick runs from 0 to bgms.Length −
        // 1.
        bgmIndex = Random.Range(0, bgms.Length);

        PlayBGM(bgmIndex);
    }

    public void PlayBGM(int _bgmIndex)
    {
        bgmIndex = _bgmIndex;
        // Stopping every track first keeps at most one music source playing.
        StopAllBGM();
        bgms[bgmIndex].Play();
    }

    public void StopAllBGM()
    {
        for (int i = 0; i < bgms.Length; i++)
        {
            bgms[i].Stop();
        }
    }

    public void PlayFailedBGM()
    {
        // Clearing playBGM makes Update stop the scene music while the failure track plays.
        // ReturnBGM undoes this.
        playBGM = false;

        failedBGM.Play();
    }

    public void StopFailedBGM()
    {
        failedBGM.Stop();
    }

    public void ReturnBGM()
    {
        failedBGM.Stop();
        playBGM = true;
        // Starts the stored track from the beginning unless it is already playing.
        if (bgms[bgmIndex].isPlaying) return;

        bgms[bgmIndex].Play();
    }
    #endregion
    
    
    #region Ambinet Functions

    public void PlayAmbinet(int _ambinetIndex)
    {
        ambinetIndex = _ambinetIndex;
        StopAllAmbinet();
        ambinets[ambinetIndex].Play();
    }

    public void StopAllAmbinet()
    {
        for (int i = 0; i < ambinets.Length; i++)
        {
            ambinets[i].Stop();
        }
    }
    #endregion
}
