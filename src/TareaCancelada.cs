/*
 * Exception that carries no message or data; only its type identifies it.
 */
using System;

namespace Dalrazo.Rf.Expedicion
{
    public class TareaCancelada : Exception
    {
        public TareaCancelada()
            : base()
        {
        }
    }
}
