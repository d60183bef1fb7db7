/*
 * Holds one car's data as public fields: team, name, price, seven power-up values and five driving
 * stats. The constructor fills every field from its arguments, and nothing else changes them here.
 * The ordering it provides puts a car ahead of null and treats any two cars as equal.
 */
using System;

public class Coche : IComparable<Coche>
{
    public int    car;
    public String equipo;
    public String nombre;
    public int    precio;
    public int    pwTurbo;
    public int    pwApisonodora;
    public int    pwAceite;
    public int    pwSafety;
    public int    pwBoomerang;
    public int    pwRueda;
    public int    pwHielo;
    public int    potencia;
    public int    velocidad;
    public int    neumaticoSeco;
    public int    neumaticoMojado;
    public int    manejo;
    public int    frenos;

    /// <summary>
    /// Copies each argument into the field of the same name, in declaration order, with no checks,
    /// so null strings and any int values are stored as given.
    /// </summary>
    public Coche(int newcar, 
                 String newequipo,
                 String newnombre,
                 int    newprecio, 
                 int    newpwTurbo,
                 int    newpwApisonodora, 
                 int    newpwAceite,
                 int    newpwSafety, 
                 int    newpwBoomerang,
                 int    newpwRueda,
                 int    newpwHielo,
                 int    newpotencia,
                 int    newvelocidad,
                 int    newneumaticoSeco,
                 int    newneumaticoMojado,
                 int    newmanejo,
                 int    newfrenos)
    {
        this.car               = newcar;
        this.equipo            = newequipo;
        this.nombre            = newnombre;
        this.precio            = newprecio;
        this.pwTurbo           = newpwTurbo;
        this.pwApisonodora     = newpwApisonodora;
        this.pwAceite          = newpwAceite;
        this.pwSafety          = newpwSafety;
        this.pwBoomerang       = newpwBoomerang;
        this.pwRueda           = newpwRueda;
        this.pwHielo           = newpwHielo;
        this.potencia          = newpotencia;
        this.velocidad         = newvelocidad;
        this.neumaticoSeco     = newneumaticoSeco;
        this.neumaticoMojado   = newneumaticoMojado;
        this.manejo            = newmanejo;
        this.frenos            = newfrenos;
    }

    /// <summary>
    /// Returns -1 when other is null, so this car sorts before a null entry; any non-null car
    /// returns 0 whatever its price or stats, so sorting a list of cars puts nulls last and leaves
    /// no defined order among the cars themselves.
    /// </summary>
    public int CompareTo(Coche other)
    {
        if (other == null) 
        {
            return -1;
        }
        return 0;
    }
}
