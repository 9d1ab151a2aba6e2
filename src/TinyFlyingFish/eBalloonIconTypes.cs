/*
 * The icon shown in the balloon over an object the player can interact with: the action it takes.
 */
namespace TinyFlyingFish {
	public enum eBalloonIconTypes {
		Sword,
		Hook,
		BoxPush
	}
}
