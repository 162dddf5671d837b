// Stand-in for 2D Toolkit (tk2d): sprites and a clip-timing sprite animator with placeholder clips, for running the game's scripts in a console host.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name;
    public int frameCount;
    public float fps;
    public bool loop;

    public tk2dSpriteAnimationClip(string name, int frameCount, float fps, bool loop)
    {
        this.name = name;
        this.frameCount = frameCount;
        this.fps = fps;
        this.loop = loop;
    }
}

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips;
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    float clock;
    bool paused, playing;

    public tk2dSpriteAnimationClip DefaultClip => clips != null && clips.Length > 0 ? clips[0] : null;
    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    public void Play(string name) => PlayFromFrame(name, 0);

    public void Play(tk2dSpriteAnimationClip clip) => Go(clip, 0);

    public void PlayFromFrame(string name, int frame)
    {
        var c = clips == null ? null : System.Array.Find(clips, x => x.name == name);
        if (c == null)
        {
            Debug.LogWarning("tk2dSpriteAnimator: no clip named " + name);
        }
        else
        {
            Go(c, frame);
        }
    }

    public void Pause() => paused = true;

    public void Resume() => paused = false;

    void Go(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip != null)
        {
            CurrentClip = clip;
            clock = frame / clip.fps;
            playing = true;
        }
    }

    void Start()
    {
        if (CurrentClip == null)
        {
            Go(DefaultClip, 0);
        }
    }

    /// <summary>
    /// Only counts time so that AnimationCompleted fires for non-looping clips. No sprite frame is
    /// ever changed, unlike tk2d, which shows each frame in turn.
    /// </summary>
    void Update()
    {
        if (playing && !paused)
        {
            clock += Time.deltaTime;
            if (!CurrentClip.loop && clock >= CurrentClip.frameCount / CurrentClip.fps)
            {
                playing = false;
                AnimationCompleted?.Invoke(this, CurrentClip);
            }
        }
    }
}
