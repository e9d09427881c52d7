/*
 * Records microphone audio, builds a normalized copy for playback at the film speed, and saves or
 * loads the raw samples in a binary file. startRecord starts a looping capture and resets the
 * timer. recording is polled to advance that timer, and it stops capture past the limit.
 * play_record, getSoundLength and writeData all size their sample buffers from m_record_time. The
 * file holds a double time, an Int32 sample count, then that many doubles, which loadSound reads
 * back in the same order into m_src_clip.
 */
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using RootMotion.FinalIK;

public class FilmSoundPart : MonoBehaviour, IMessage
{
    public static FilmSoundPart _instance = null;
    public float m_record_time = 0.0f;
    /// <summary>
    /// Limit in seconds; startRecord also sizes the looping microphone buffer from it, so 600 gives
    /// a 610-second clip.
    /// </summary>
    public float m_max_record_time = 600.0f;
    public int m_audio_rate = 44100;
    public int m_audio_channel = 1;
    public AudioSource m_play_audio = null;
    public AudioClip m_src_clip = null;
    public AudioClip m_dst_clip = null;
    private float m_soundLength = 0;
    void Awake()
    {
        if (_instance == null)
            _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            GameObject.Destroy(this.gameObject);
            _instance = null;
        }
    }

    void Start()
    {
    }

    public void setAudioMixer(float value)
    {
        // Sets the exposed "pitch" parameter on the mixer that the playback source routes to, so
        // the source must have an output mixer group.
        m_play_audio.outputAudioMixerGroup.audioMixer.SetFloat("pitch", value);
    }

    public bool recording()
    {
        // Advances by the frame time, so callers poll this once per frame while recording; it
        // returns false and ends capture once the time passes the limit.
        m_record_time += Time.deltaTime;
        if (m_record_time > m_max_record_time)
        {
            FilmManager._instance.m_is_record = false;
            Microphone.End("record");

            return false;
        }
        return true;
    }

    public void startRecord()
    {
        FilmManager._instance.m_is_record = true;
        m_record_time = 0.0f;
        m_play_audio.Stop();
        m_src_clip = Microphone.Start("record", true, (int)m_max_record_time + 10, m_audio_rate);
    }

    public void stopSoundPlay()
    {
        Microphone.End("record");
    }

    public void play_record()
    {
        if (m_src_clip == null)
        {
            return;
        }

        // The buffer covers whole seconds rounded up: at 44100 Hz, one channel and 2.5 s recorded,
        // it holds 44100 × 3 × 1 = 132300 samples.
        float[] data = new float[m_audio_rate * ((int)m_record_time + 1) * m_src_clip.channels];
        m_src_clip.GetData(data, 0);

        // The peak starts at 0.1 and only positive samples can raise it. A peak below 0.3 silences
        // the whole clip; otherwise every sample is divided by the peak, so with a peak of 0.5 a
        // sample of 0.25 becomes 0.5.
        float max = 0.1f;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] > max)
                max = data[i];
        }
        for (int i = 0; i < data.Length; i++)
        {
            if (max < 0.3f)
                data[i] = 0;
            else  
                data[i] = data[i] / max;
        }
        // The peak also drives the girl unit's speaking scale.
        director._instance.get_unit("girl01").GetComponent<face>().m_scale_speak = max;
        m_dst_clip = AudioClip.Create("myAudio", data.Length, m_audio_channel, m_audio_rate, false);
        m_dst_clip.SetData(data, 0);
 
        m_play_audio.time = 0;
        m_play_audio.clip = m_dst_clip;
        // Pitch is set to the film speed, so above 1 the clip plays faster and higher.
        m_play_audio.pitch = FilmManager._instance.m_speed;
        m_play_audio.loop = false;
        m_play_audio.Play();
    }

    public int getSoundLength()
    {
        if (m_src_clip != null)
        {
            // Uses the same size formula as play_record, so the written sample count matches the
            // playback buffer; returns 0 when nothing has been recorded.
            return m_audio_rate * ((int)m_record_time + 1) * m_src_clip.channels;
        }
        return 0;
    }

    public void init()
    {
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "load_folder_file")
        {
        }
    }

    private void importSound(float[] data, int length)
    {
        m_src_clip = AudioClip.Create("myAudio", data.Length, m_audio_channel, m_audio_rate, false);
        m_src_clip.SetData(data, 0);
    }

    public bool loadSound(string path)
    {
        bool backVal = true;
        // A missing file is created empty by FileMode.OpenOrCreate below, so this case returns
        // false through the zero-length branch.
        if (!File.Exists(path))
        {
            backVal = false;
        }
        //创建文件流

        FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        //创建写入流对象

        BinaryReader br = new BinaryReader(fs);

        if (fs.Length == 0)
        {
            fs.Close();
            return backVal;
        }
        try
        {
            // Reads the fields in the order writeData writes them; a short or corrupt file throws,
            // and the method then returns false.
            m_record_time = (float)br.ReadDouble();

            int soundLength = br.ReadInt32();
            if (soundLength != 0)
            {
                float[] val = new float[soundLength];
                for (int i = 0; i < soundLength; i++)
                {
                    val[i] = (float)br.ReadDouble();
                }
                importSound(val, soundLength);
            }
            backVal = true;
            fs.Close();
        }
        catch (Exception)
        {
            backVal = false;
            fs.Close();
        }
        fs.Close();
        return backVal;
    }

    public void writeData(string path)
    {
        if (File.Exists(path))
        {
            // Any old file is deleted first, so with no recording the path is left without a file.
            File.Delete(path);
        }
        //创建文件流

        int soundLength = getSoundLength();
        if (soundLength == 0)
        {
            return;
        }
        float[] soundValue = new float[soundLength];
        m_src_clip.GetData(soundValue, 0);

        FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        //创建写入流对象
        BinaryWriter bw = new BinaryWriter(fs);

        bw.Write((double)m_record_time);

        bw.Write(soundLength);
        if (soundLength != 0)
        {
            foreach (float val in soundValue)
            {
                bw.Write((double)val);
            }
        }
        fs.Close();
    }
}
