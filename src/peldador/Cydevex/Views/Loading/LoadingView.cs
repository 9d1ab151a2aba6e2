/*
 * The loading view: a screen-covering view kept in the pool across scenes. Show puts it up; Hide
 * takes it down and gives it back to its pool for the next loading.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex.Views.Loading
{
	[PoolElementDescriptor("Prefabs/Views/Loading/LoadingView", 1)]
	public class LoadingView : MonoBehaviour, ILoadingView
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			PoolElement poolElement = GetComponent<PoolElement>();
			if (poolElement != null)
			{
				poolElement.OnPoolElementActionFinished();
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
