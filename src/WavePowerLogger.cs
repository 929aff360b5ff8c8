/*
 * Records, for each wave, the HP the player loses per hit and how long the wave takes, appending
 * lines to two PlayerPrefs strings. Start subscribes to the start and end events of each
 * SequenceWave and, after a short delay, to the player's HP changes. Hits between a wave's start
 * and end collect in listHpLost. OnEndWave, or the player's death, writes them out as one line and
 * clears the list.
 */
using System.Collections;
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;

public class WavePowerLogger : MonoBehaviour
{
    public const string KEY_LOG_WAVE_POWER = "WavePower";
    public const string KEY_LOG_WAVE_TIME = "WaveTime";

    string currentWaveName;
    [SerializeField] PlayerHealth playerHealth;
    [SerializeField] SequenceWave[] waves;
    List<SequenceWave> listWavesMustListen;
    
    string wavesInfo;
    string wavesTimeInfo;
    int hpLost;

    List<int> listHpLost;
    bool isPlayerDead;

    float startWaveTime, endWaveTime;

    void Start()
    {
        // Existing logs are loaded so that each session appends to the earlier ones.
        if (!PlayerPrefs.HasKey(KEY_LOG_WAVE_POWER))
        {
            PlayerPrefs.SetString(KEY_LOG_WAVE_POWER, wavesInfo);
        }
        else
        {
            wavesInfo = PlayerPrefs.GetString(KEY_LOG_WAVE_POWER);
        }

        if (!PlayerPrefs.HasKey(KEY_LOG_WAVE_TIME))
        {
            PlayerPrefs.SetString(KEY_LOG_WAVE_TIME, wavesTimeInfo);
        }
        else
        {
            wavesTimeInfo = PlayerPrefs.GetString(KEY_LOG_WAVE_TIME);
        }

        listWavesMustListen = new List<SequenceWave>();
        listHpLost = new List<int>();
        waves = FindObjectsOfType<SequenceWave>();
        isPlayerDead = false;

        for (var i = 0; i < waves.Length; i++)
        {
            var waveIndex = i;
            // Waves whose object name contains NextWave are neither listened to nor logged.
            if (waves[waveIndex].name.Contains("NextWave")) continue;
            listWavesMustListen.Add(waves[waveIndex]);
            waves[waveIndex].onStartWave += OnStartWave;
            waves[waveIndex].onEndWave += OnEndWave;
        }
        StartCoroutine(CoroutineGetInfo());
    }

    IEnumerator CoroutineGetInfo()
    {
        // PlayerHealth is looked up 0.5 seconds after Start rather than immediately.
        yield return new WaitForSeconds(0.5f);
        playerHealth = FindObjectOfType<PlayerHealth>();
        playerHealth.onCurrentHPChange += OnCurrentHPChanged;
    }

    void OnCurrentHPChanged(int damageTaken)
    {
        // On death the last hit is added and the line is written. isPlayerDead stops later HP
        // changes from writing it again.
        if (playerHealth.CurrentHP <= 0)
        {
            if (isPlayerDead) return;
            isPlayerDead = true;
            hpLost = damageTaken * -1;
            listHpLost.Add(hpLost);
            var textLog = currentWaveName;
            for (var i = 0; i < listHpLost.Count; i++)
            {
                textLog += "\r\t" + listHpLost[i];
            }
            wavesInfo += textLog + "\r\n";
            listHpLost.Clear();
            PlayerPrefs.SetString(KEY_LOG_WAVE_POWER, wavesInfo);
        }
        else
        {
            // damageTaken is negative for damage, so a loss of 30 arrives as -30 and is stored as
            // 30. Healing is ignored. The refill keeps the player alive and measures every hit
            // from full HP.
            if (damageTaken < 0)
            {
                hpLost = damageTaken * -1;
                listHpLost.Add(hpLost);
                playerHealth.CurrentHP = playerHealth.maxHP; //re fill hp for check next damage taken
            }
        }
    }

    void OnEndWave()
    {
        // Each line is the wave name followed by every loss after \r\t. For example, wave W1 with
        // hits of 30 and 20 gives W1\r\t30\r\t20\r\n, and a wave with no hits logs 0.
        string textLog = currentWaveName;
        
        if (listHpLost.Count == 0) listHpLost.Add(0);
        for (var i = 0; i < listHpLost.Count; i++)
        {
            textLog += "\r\t" + listHpLost[i];
        }
        wavesInfo += textLog + "\r\n";
        listHpLost.Clear();
        Debug.Log("Wave Power: " + textLog);
        PlayerPrefs.SetString(KEY_LOG_WAVE_POWER, wavesInfo);
        hpLost = 0;
        
        // Duration is the Time.time difference between OnStartWave and OnEndWave, measured in
        // scaled game time.
        endWaveTime = Time.time;
        var timeWaveComplete = endWaveTime - startWaveTime;
        var textLogWaveTime = currentWaveName + "\r\t" + timeWaveComplete;
        Debug.Log("Wave Time: " + textLogWaveTime);
        wavesTimeInfo += textLogWaveTime + "\r\n";
        PlayerPrefs.SetString(KEY_LOG_WAVE_TIME, wavesTimeInfo);
    }

    void OnStartWave()
    {
        // The wave name comes from LevelManager's current sequence, not from the wave that raised
        // the event.
        var sequence = LevelManager.Instance.CurrentSequenceWave;
        currentWaveName = sequence.name;
        hpLost = 0;
        startWaveTime = Time.time;
    }

    private void OnDestroy()
    {
        for (var i = 0; i < listWavesMustListen.Count; i++)
        {
            var waveIndex = i;
            listWavesMustListen[waveIndex].onStartWave -= OnStartWave;
            listWavesMustListen[waveIndex].onEndWave -= OnEndWave;
        }

        playerHealth.onCurrentHPChange -= OnCurrentHPChanged;

    }
}

public class WavePowerInfo
{
    public string waveName;
    public int hpLost;
}
