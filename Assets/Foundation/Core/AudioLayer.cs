/*
 * Names the layers a sound can belong to, with None last.
 */
using UnityEngine;

namespace Foundation.Core
{
	public enum AudioLayer {
		Sfx,
		Music,
		UISfx,
		None
	}
}
