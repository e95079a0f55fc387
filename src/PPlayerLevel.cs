/*
 * Serializable plain record of one pet's flags, counters, level and name, with no behavior.
 */
using UnityEngine;



[System.Serializable]
public class PPlayerLevel 
{ 
	public bool durmiendo;
	public bool jugando;
	public int nivel;
	public string nombre;
	public bool sucio;
	public int contasucio;
	public int contacansa;
	public int contahambre;
	public int piel;
}
