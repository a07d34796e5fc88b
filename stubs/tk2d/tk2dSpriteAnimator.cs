// Stand-in for 2D Toolkit's tk2dSpriteAnimator (headless): the game only fetches it from a sprite object; it
// plays nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
}
