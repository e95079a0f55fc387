/*
 * Holds one cat's saved state as serializable fields, covering counters, items and timestamps.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerLevel
{
    public int durmiendo;
    public bool jugando;
    public int nivel;
    public string nombre;
    public bool sucio;
    public int contasucio;
    public int contacansa;
    public int contahambre;
    public int contajuego;
    public int piel;
    public long ultimahora;
    public long nacimiento;
    public int diasvida;
    public long puntos;
    public  int collar;
    public int rascador;
    public int comida;
    public int gordo;
    public int otrogatito;
    public int partyhat;
    public int gafas;
    public int gafaactual;
    public int sombreactual;
    public int haybixo;

    /// <summary>
    /// Starts a new cat with 250 hunger, 200 points, 100 food and gordo 1. Every other field keeps
    /// its zero, false or null default.
    /// </summary>
    public PlayerLevel()
    {
        contahambre = 250;
        puntos = 200;
        comida = 100;
        gordo = 1;
    }
}
