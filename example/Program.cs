/*
 * Builds the level, runs one frame so every active behaviour gets its Start call, and prints what
 * is drawn. It then types each line read from standard input as keys and prints again, until input
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

Level.Build();
Engine.Frame();
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    Level.Type(line);
    Print();
}

// Prints what is drawn: texts, sprites, animator states, sounds, the camera and the player.
static void Print()
{
    Global global = Global.Instance;
    Camera cam = global.cameraFollow.cam;
    Vector3 rig = cam.transform.parent.position;
    // targetTexture is replaced on every frame and is missing before the first one, which is why a
    // frame runs before the first Print; a blit with no material leaves the name blank.
    Console.WriteLine($"player ({global.playerMovement.WorldX},{global.playerMovement.WorldY}) {global.timeSwitch.shifted}, camera ({rig.x:0.##},{rig.y:0.##}) zoom {cam.orthographicSize} blit {cam.targetTexture.material?.name}");
    List<GameObject> shown = Engine.Objects.Where(go => go.activeInHierarchy).ToList();
    Console.WriteLine("  text: " + string.Join(", ", shown.Select(go => go.GetComponent<TextMesh>()).Where(t => t != null)
        .Select(t => $"{t.gameObject.name} \"{t.text}\"" + (t.color == Color.white ? "" : t.color == Color.yellow ? " yellow" : " " + t.color))));
    Console.WriteLine("  sprites: " + string.Join(", ", shown.Select(go => go.GetComponent<Renderer>()).Where(r => r != null)
        .Select(r => r.gameObject.name + (r.sortingOrder == 0 ? "" : " order " + r.sortingOrder))));
    Console.WriteLine("  animators: " + string.Join(", ", shown.Select(go => go.GetComponent<Animator>()).Where(a => a != null)
        .Select(a => (a.gameObject.name + " " + a.state).TrimEnd())));
    List<AudioSource> playing = shown.Select(go => go.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying).ToList();
    Console.WriteLine("  playing: " + string.Join(", ", playing.Select(s => $"{s.clip.name} {s.volume}")));
    // The stand-in's clips have no length: one-shot effects end here, the music plays on.
    foreach (AudioSource effect in playing.Where(s => s.gameObject != global.music.gameObject))
    {
        effect.Stop();
    }
}
