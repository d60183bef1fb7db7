using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stage of a tournament as the level data gives it: weather, circuit, laps, starting grid,
/// AI difficulties, allowed cars, prizes, sponsorship and unlock conditions.
/// </summary>
public class Torneo : MonoBehaviour
{
	public int numNivel;
	public string nombreNivel;
	public int lluvia;
	public int noche;
	public int circuito;
	public int vueltas;
	public List<Parrilla> parrilla;
	public List<Dificultad> dificultad;
	public List<Parrilla> cochesPermitidos;
	public int premio1;
	public int premio2;
	public int premio3;
	public int multPatrocinio;
	public int desbloqueadoConNivel;
	public int patrocinioObligatorio;
	public int estrellasNecesariasParaPoderJugar;
	public int porcentajeEngineRecomendado;
	public int porcentajeEngineExigido;

	/// <summary>
	/// Built with new as a plain data holder, like Campeonato; the lists are kept, not copied.
	/// </summary>
	public Torneo(int newNumNivel, string newNombreNivel, int newLluvia, int newNoche, int newCircuito, int newVueltas, List<Parrilla> newParrilla, List<Dificultad> newDificultad, List<Parrilla> newCochesPermitidos, int newPremio1, int newPremio2, int newPremio3, int newMultPatrocinio, int newDesbloqueadoConNivel, int newPatrocinioObligatorio, int newEstrellasNecesariasParaPoderJugar, int newPorcentajeEngineRecomendado, int newPorcentajeEngineExigido)
	{
		numNivel = newNumNivel;
		nombreNivel = newNombreNivel;
		lluvia = newLluvia;
		noche = newNoche;
		circuito = newCircuito;
		vueltas = newVueltas;
		parrilla = newParrilla;
		dificultad = newDificultad;
		cochesPermitidos = newCochesPermitidos;
		premio1 = newPremio1;
		premio2 = newPremio2;
		premio3 = newPremio3;
		multPatrocinio = newMultPatrocinio;
		desbloqueadoConNivel = newDesbloqueadoConNivel;
		patrocinioObligatorio = newPatrocinioObligatorio;
		estrellasNecesariasParaPoderJugar = newEstrellasNecesariasParaPoderJugar;
		porcentajeEngineRecomendado = newPorcentajeEngineRecomendado;
		porcentajeEngineExigido = newPorcentajeEngineExigido;
	}
}
