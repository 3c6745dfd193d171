// Stand-in for the framework's list-of-values dialog (Dalrazo.Rf.Lov) and its fluent builder.
using System;
using System.Collections.Generic;
using System.Data;

namespace Dalrazo.Rf.Lov
{
    public enum EstiloColumna
    {
        Normal,
        DesplazamientoHorizontal,
        RestoEspacio
    }

    public enum UnidadAncho
    {
        Pixeles,
        PorcentajeEspacio
    }

    public class ListaDeValores<T>
    {
    }

    public class ColumnaListaDeValores<T>
    {
        public ColumnaListaDeValores<T> Selector<V>(Func<T, V> p_selector)
        {
            throw new NotImplementedException("issue 5");
        }

        public ColumnaListaDeValores<T> Titulo(string p_titulo)
        {
            throw new NotImplementedException("issue 5");
        }

        public ColumnaListaDeValores<T> Estilo(EstiloColumna p_estilo)
        {
            throw new NotImplementedException("issue 5");
        }

        public ColumnaListaDeValores<T> Ancho(int p_ancho, UnidadAncho p_unidad)
        {
            throw new NotImplementedException("issue 5");
        }
    }

    public static class UtilidadesListaDeValores
    {
        public static ListaDeValores<T> ListaDeValores<T>(T[] p_datos)
        {
            throw new NotImplementedException("issue 5");
        }

        public static ListaDeValores<T> Titulo<T>(this ListaDeValores<T> p_lista, string p_titulo)
        {
            throw new NotImplementedException("issue 5");
        }

        public static ListaDeValores<T> Columna<T>(this ListaDeValores<T> p_lista, Func<ColumnaListaDeValores<T>, ColumnaListaDeValores<T>> p_definicion)
        {
            throw new NotImplementedException("issue 5");
        }

        public static T Mostrar<T>(ListaDeValores<T> p_lista, IDbConnection p_conexion) where T : class
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
