/*
 * Declares private helper types nested in Form_Compen: ListAr, a mutable record of an id, a
 * position text, a float value and an error text filled by its constructor, and the enums State
 * and cellSt.
 */
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using MiriRel;
using GalveNia;

using AlnoTo.Direct.Parameters;
using AlnoTo.Direct.Channel;

namespace CalvoLio
{
    public partial class Form_Compen : TouchForm
    {
        #region Privát
        private class ListAr
        {
            private int id;
            public int Id { get { return id; } set { id = value; } }
             private string pos;
            public string Pos { get { return pos; } set { pos = value; } }
            private float val;
            public float Value { get { return val; } set { val = value; } }
            private string errPos;
            public string ErrValue { get { return errPos; } set { errPos = value; } }

            public ListAr(int _id, string _pos, float _val, string _errPos) { id = _id; pos = _pos; val = _val; errPos = _errPos; }
        }

        /// <summary>
        /// Neither enum gives explicit values, so members count from 0 in declaration order:
        /// State.Start is 0 and State.Grad is 6, cellSt.PriP is 0 and cellSt.Grad is 5.
        /// </summary>
        enum State { Start, Par, Pri, Sec, End, Stra, Grad };
        enum cellSt { PriP, PriN, Sec, Stra, StraN, Grad };


 #endregion
    }
}
