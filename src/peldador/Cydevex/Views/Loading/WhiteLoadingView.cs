/*
 * The loading view on a white background (alias "WhiteLoadingView"), used where the next scene
 * starts from white.
 */
using peldador.Utils;

namespace peldador.Cydevex.Views.Loading
{
	[PoolElementDescriptor("Prefabs/Views/Loading/WhiteLoadingView", 1)]
	public class WhiteLoadingView : LoadingView
	{
	}
}
