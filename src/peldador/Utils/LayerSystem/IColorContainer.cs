/*
 * Something whose colour the layer effects (fades, darkening) read and write.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	public interface IColorContainer
	{
		Color Color { get; set; }
	}
}
