// Stand-in for iTween: linear position moves advanced by the frame loop on scaled time, for running the game's scripts in a console host.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    class Move
    {
        public GameObject target;
        public Hashtable args;
        public float time, delay, elapsed;
        public Vector3 from;
        public bool started;
    }

    static List<Move> moves = new();

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    /// <summary>
    /// Reads only x, y, time and delay. easetype, z, islocal and oncomplete are ignored, whereas
    /// iTween honours them.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        moves.RemoveAll(m => m.target == target);
        moves.Add(new Move { target = target, args = args, time = F(args, "time", 1), delay = F(args, "delay", 0) });
    }

    static float F(Hashtable h, string key, float d) => h.ContainsKey(key) ? System.Convert.ToSingle(h[key]) : d;

    static float L(Move m, string key, float from, float now, float p) => m.args.ContainsKey(key) ? (p >= 1 ? F(m.args, key, 0) : from + (F(m.args, key, 0) - from) * p) : now;

    internal static void Clear() => moves.Clear();

    internal static void Advance(float dt)
    {
        foreach (var m in moves.ToArray())
        {
            if (!m.target)
            {
                moves.Remove(m);
                continue;
            }
            m.elapsed += dt;
            if (m.elapsed < m.delay)
            {
                continue;
            }
            var t = m.target.transform;
            if (!m.started)
            {
                m.started = true;
                m.from = t.position;
            }
            float p = m.time > 0 ? System.Math.Min(1, (m.elapsed - m.delay) / m.time) : 1;
            t.position = new Vector3(L(m, "x", m.from.x, t.position.x, p), L(m, "y", m.from.y, t.position.y, p), t.position.z);
            if (p >= 1)
            {
                moves.Remove(m);
            }
        }
    }
}
