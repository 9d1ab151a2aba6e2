/*
 * A view that covers the screen while the LoadingManager changes the scene.
 */
namespace peldador.Cydevex.Views.Loading
{
	public interface ILoadingView
	{
		void Show();
		void Hide();
	}
}
