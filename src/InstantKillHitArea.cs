/*
 * Declares an empty subclass of Base that adds no members of its own.
 */
namespace AIDesigner
{
	using UnityEngine;

	public class InstantKillHitArea : Base
	{

	}

}
