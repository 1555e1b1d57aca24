// Small replacement of the FX sprite animation component, not the original: only its loop flag.
using UnityEngine;

public class NcSpriteAnimation : MonoBehaviour
{
	public bool m_bLoop = true;
}
