/*
 * Models a two-input fuzzy rule that links a membership function on u, one on v and an output
 * function, each named by an id string. Numerator and Denominator each look those ids up in the
 * FLCUData lists and take the smaller of the two truth values as the firing strength. They scale
 * that strength by the weight. If an id does not resolve, or an exception is thrown, the rule
 * contributes zero to both sums.
 */
using System;

namespace FuzzyGen
{
    public class ProductionRule
    {
        /// <summary>
        /// These three ids must equal the Id of an entry in MsfList_U, MsfList_V and MsfList_Y
        /// respectively for the rule to take part.
        /// </summary>
        private String msfUid;  
        private String msfVid;  
        private String outYid;
        private float weight;

        public ProductionRule()
        {
            msfUid = null;
            msfVid = null;
            outYid = null;

            // Default weight of 100 scales both Numerator and Denominator equally, so it cancels
            // when only one rule fires.
            weight = 100;
        }

        public ProductionRule(String u, String v, String y)
        {
            msfUid = u;
            msfVid = v;
            outYid = y;
            weight = 100;
        }

        public String Uid
        {
            get
            {
                return msfUid;
            }

            set
            {
                msfUid = value;
            }
        }

        public String Vid
        {
            get
            {
                return msfVid;
            }

            set
            {
                msfVid = value;
            }
        }

        public String Yid
        {
            get
            {
                return outYid;
            }

            set
            {
                outYid = value;
            }
        }

        public float Weight
        {
            get
            {
                return weight;
            }

            set
            {
                weight = value;
            }
        }

        /// <summary>
        /// Contribution of this rule to the weighted-average sum; divide the total over all rules
        /// by the total of Denominator. Example: truths 0.4 and 0.7 give min 0.4; with weight 100,
        /// Y 2, A 0, B 0 the result is 80.
        /// </summary>
        public float Numerator(float u, float v, FLCUData data)//the production rule
        {
            MembershipFunction msf_U, msf_V;
            OutputFunction output;
            float tnorm;
            float w;
            float num;

            try
            {
                msf_U = null;
                msf_V = null;
                output = null;

                w = weight;

                // The first entry with a matching Id is used, and any later duplicate in the list
                // is ignored.
                foreach (MembershipFunction msf in data.MsfList_U)//find uid in msflist_u
                {
                    {
                        if (msfUid == msf.Id)
                        {
                            msf_U = msf;
                            break;
                        }
                    }
                }

                foreach (MembershipFunction msf in data.MsfList_V)
                {
                    {
                        if (msfVid == msf.Id)
                        {
                            msf_V = msf;
                            break;
                        }
                    }
                }

                foreach (OutputFunction op in data.MsfList_Y)
                {
                    {
                        if (outYid == op.Id)
                        {
                            output = op;
                            break;
                        }
                    }
                }

                // An unresolved id returns zero at this point, so the rule adds nothing to the sum
                // instead of throwing.
                if ((msf_U == null) || (msf_V == null) || (output == null))
                    return 0;

                // The min t-norm uses the smaller truth value. On a tie the v side is chosen,
                // which gives the same number.
                if (msf_U.TruthValue(u) < msf_V.TruthValue(v))
                    tnorm = msf_U.TruthValue(u);//min(a,b)
                else
                    tnorm = msf_V.TruthValue(v);

                // The output is linear in the inputs. For example, Y 2, A 0.5, B 1 at u 3, v 4
                // gives 2 + 1.5 + 4 = 7.5, which is then scaled by strength and weight.
                num = tnorm * w * (output.FunctionValue + output.A * u + output.B * v);
            }
            catch
            {
                { System.Windows.Forms.MessageBox.Show("Numerator null error"); }
                // An exception, such as a null data argument, shows a message box and yields zero,
                // so the rule drops out of the sum.
                num = 0;
            }

            return num;
        }

        /// <summary>
        /// Repeats Numerator's lookup and min so that both sums use the same firing strength. The
        /// output function must still resolve even though its value is unused here, so a rule drops
        /// out of both sums together.
        /// </summary>
        public Single Denominator(Single u, Single v, FLCUData data)
        {
            MembershipFunction msf_U, msf_V;
            Single tnorm;
            Single w;
            Single deNum;

            try
            {

                msf_U = null;
                msf_V = null;

                w = weight;

                foreach (MembershipFunction msf in data.MsfList_U)
                {
                    {
                        if (msfUid == msf.Id)
                        {
                            msf_U = msf;
                            break;
                        }
                    }
                }

                foreach (MembershipFunction msf in data.MsfList_V)
                {
                    {
                        if (msfVid == msf.Id)
                        {
                            msf_V = msf;
                            break;
                        }
                    }
                }


                OutputFunction output = null;
                foreach (OutputFunction op in data.MsfList_Y)
                {
                    if (outYid == op.Id)
                    {
                        output = op;
                        break;
                    }
                }

                // As in Numerator, a rule whose names do not all resolve drops out of the sum.
                if ((msf_U == null) || (msf_V == null) || (output == null))
                    return 0;

                if (msf_U.TruthValue(u) < msf_V.TruthValue(v))
                    tnorm = msf_U.TruthValue(u);
                else
                    tnorm = msf_V.TruthValue(v);

                // For example, strength 0.4 and weight 100 give 40. Divided into Numerator's 80,
                // that yields the rule output 2.
                deNum = tnorm * w;
            }
            catch
            {
                { System.Windows.Forms.MessageBox.Show("DENumerator null error"); }
                // As in Numerator, a failure reports and contributes zero. If every rule returns
                // zero, the caller's division has a zero denominator.
                deNum = 0;
            }

            return deNum;
        }
    }

}
