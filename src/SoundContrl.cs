/*
 * Central sound switch and player. Awake publishes the component as instance, and the on/off flag
 * itself lives in GameManage.isPlaySound. Background music runs on the Canvas object's
 * AudioSource, while effects are loaded from Resources by enum and played once on this object's
 * own AudioSource. Both sources are found in Start, so nothing can play until Start has run.
 */
using UnityEngine;


/* 声音控制
 * 播放SE接口：PlaySound(SoundEnum SoundName)
 * 声音路径填写：GetSoundPathByName(SoundEnum m_Name)
 * */

public class SoundContrl : MonoBehaviour {
    public static SoundContrl instance;
    private AudioSource _AudioCanvas;
    private AudioSource _AudioS;


    // Use this for initialization
    void Awake () {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        _AudioCanvas = GameObject.Find("Canvas").GetComponent<AudioSource>();
        _AudioS = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public enum SoundEnum
    {
        Bgm,
        Button,
        UIEnter,
        UIOut,
        DataUp,
        QuestionEnter,
        QuestionOut,
        type
    }



    //设置声音开关
    public void SetSoundState(bool m_State) {
        GameManage.instance.isPlaySound = m_State;
        // Turning sound on starts the background music and plays a button click. Turning it off
        // only stops the music, because effects check the flag on each call.
        if (m_State) {
            PlayBGM();
            PlaySound(SoundEnum.Button);
        }
        else {
            StopBGM();
        }
    }
    //获取声音开关
    public bool GetSoundState() {
        return GameManage.instance.isPlaySound;
    }
    public void PlaySound(SoundEnum SoundName) {
        if(GetSoundState()) {
            // The clip is loaded from Resources on every call and played at half volume,
            // overlapping any effect that is already playing.
            AudioClip m_Ac =(AudioClip) Resources.Load(GetSoundPathByName(SoundName), typeof(AudioClip));
            _AudioS.PlayOneShot(m_Ac,0.5f);
        }
        
    }

    public void PlayBGM() {
        // The isPlaying check keeps a repeated call from restarting the track.
        if (GetSoundState() && !_AudioCanvas.isPlaying) {
            _AudioCanvas.Play();
        }
        
    }
    public void StopBGM() {

        _AudioCanvas.Stop();
    }

    /// <summary>
    /// Maps each sound to a path under Resources. UIEnter and UIOut share one clip, and unlisted
    /// values fall back to that same clip. The Bgm entry is not used by PlayBGM, which plays the
    /// Canvas source's own clip.
    /// </summary>
    public string GetSoundPathByName(SoundEnum m_Name) {
        string m_RelativeSoundPath="";
        switch(m_Name) {
            case SoundEnum.Bgm:
                m_RelativeSoundPath = "Music/sekihi_爱给网_aigei_com";
                break;
            case SoundEnum.Button:
                m_RelativeSoundPath = "Music/菜单按钮2(Menu Button 2)_爱给网_aigei_com";
                break;
            case SoundEnum.UIEnter:
                m_RelativeSoundPath = "Music/Pop(POP)_爱给网_aigei_com";
                break;
            case SoundEnum.UIOut:
                m_RelativeSoundPath = "Music/Pop(POP)_爱给网_aigei_com";
                break;
            case SoundEnum.DataUp:
                m_RelativeSoundPath = "Music/luotuo";
                break;
            case SoundEnum.QuestionEnter:
                m_RelativeSoundPath = "Music/flip";
                break;
            case SoundEnum.QuestionOut:
                m_RelativeSoundPath = "Music/dealt";
                break;
            case SoundEnum.type:
                m_RelativeSoundPath = "Music/数据文本键入 BWU.447(DataTextTyping__爱给网_aigei_com";
                break;
            default:
                m_RelativeSoundPath = "Music/Pop(POP)_爱给网_aigei_com";
                break;
        }
        return m_RelativeSoundPath;
    }

}
