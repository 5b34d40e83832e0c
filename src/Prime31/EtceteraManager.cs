/*
 * Declares an empty subclass of AbstractManager that adds no members.
 */
using UnityEngine;

namespace Prime31
{
	public class EtceteraManager : AbstractManager
	{
	}
}
