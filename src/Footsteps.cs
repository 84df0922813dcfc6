/*
 * Holds the step clips to use for one surface, matched by tag.
 */
using System;
using UnityEngine;

[Serializable]
public class Footsteps
{
    public AudioClip[] stepSounds;
    public string SurfaceTag = "Untagged";
}
