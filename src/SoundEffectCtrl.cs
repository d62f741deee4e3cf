/*
 * Plays this object's AudioSource clip again and again at random gaps. The first wait is drawn
 * between minDuraTime and maxDuraTime seconds. Later waits add the clip length, so a 3-second clip
 * with bounds of 5 and 10 restarts after 8 to 13 seconds. The timer keeps running and rerolls even
 * while sound is off.
 */
using UnityEngine;

/*特殊音效（电视、电器等）挂载程序
 * 通过填写minDuraTime和maxDuraTime音效随机触发，
 * 没有处理淡入淡出等效果问题。*/

public class SoundEffectCtrl : MonoBehaviour {
    private float _gameTime;            //当前游戏时间
    private float _DuraTime;            //音效间隔时间

    public float minDuraTime;
    public float maxDuraTime;
    private AudioClip _AC;
    private AudioSource _AS;
	// Use this for initialization
	void Start () {
        InitData();
	}
	
	// Update is called once per frame
	void Update () {
        _gameTime += Time.deltaTime;
        if(_gameTime>_DuraTime) {
            if(SoundContrl.instance.GetSoundState())
            {
                _AS.Play();
				Debug.Log("Play SoundEffect "+_AC.name);
            }

            RandDuraTime(false);
         }
    }

    void InitData() {
        _AS = GetComponent<AudioSource>();
        _AC = _AS.clip;
        RandDuraTime(true);
    }
    void RandDuraTime(bool isInit) {
        _gameTime = 0;
        if (isInit)
            _DuraTime = Random.Range(minDuraTime, maxDuraTime);
        else
            _DuraTime = Random.Range(_AC.length+minDuraTime, _AC.length + maxDuraTime);
    }
}
