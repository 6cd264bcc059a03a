/*
 * Holds one named rule output: a constant FunctionValue and coefficients A and B, so that
 * ProductionRule can evaluate FunctionValue + A*u + B*v. Rules find an output by comparing their
 * Yid with Id, and ToString also returns Id.
 */
using System;

namespace FuzzyGen
{
    public class OutputFunction
    {
        private float y;
        private float a, b;
        /// <summary>
        /// Id is the key that ProductionRule compares with ==, so the match is exact and
        /// case-sensitive.
        /// </summary>
        private String id;

        public OutputFunction()
        {
            y = 0;
            a = 0;
            b = 0;
            id = "New output Y";
        }

        /// <summary>
        /// The default id is overwritten at once by the argument, and A and B stay zero, so the
        /// output starts as the plain constant y.
        /// </summary>
        public OutputFunction(String id, float y)
        {
            this.y = y;
            this.a = 0;
            this.b = 0;
            this.id = "New output Y";
            this.id = id;
        }

        public String Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public float FunctionValue
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        public float A
        {
            get
            {
                return a;
            }

            set
            {
                a = value;
            }
        }

        public float B
        {
            get
            {
                return b;
            }

            set
            {
                b = value;
            }
        }

        public override string ToString()
        {
            return id;
        }
    }

}
