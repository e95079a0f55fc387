/*
 * Sets the static Pillada flag on each call of BotonDuermePulsado; nothing here clears it.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class botonzzz : UnityEngine.MonoBehaviour
{
	public static bool Pillada;
	public virtual void BotonDuermePulsado() { Pillada = true; }
}
