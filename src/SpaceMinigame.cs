/*
 * Exposes the most recently awakened instance through the static Current property.
 */
using UnityEngine;

public class SpaceMinigame : MonoBehaviour
{
  public static SpaceMinigame Current { get; private set; }

  void Awake()
  {
    Current = this;
  }
}
