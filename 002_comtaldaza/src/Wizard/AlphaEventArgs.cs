/*
 * Event data carrying an Alpha; Alpha's Value setter passes itself, while the parameterless
 * constructor leaves Alpha null until assigned.
 */
using System;

namespace com.taldaza.Wizard
{
    public class AlphaEventArgs : EventArgs
    {
        private Alpha _alpha;

        public Alpha Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        public AlphaEventArgs()
        {
        }

        public AlphaEventArgs(Alpha alpha)
        {
            _alpha = alpha;
        }
    }
}
