/*
 * Static graphics settings: a cloud rendering flag and a chat text size, 16 by default.
 */
using UnityEngine;

public class GlobalGraphics : MonoBehaviour {

	public	static int	isRenderCloud;

	public static int	chatTextSize = 16;

}
