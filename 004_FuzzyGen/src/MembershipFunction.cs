/*
 * Holds a named trapezoid set by four points X1 to X4 and computes a value's membership degree in
 * it. The defaults form a triangle over 0..1 that peaks at 0.5.
 */
namespace FuzzyGen
{
	public class MembershipFunction
	{
		private float x1,x2,x3,x4;
		private string id;
		public MembershipFunction()
		{
			x1=0.00f;
			x2=0.50f;
			x3=0.50f;
			x4=1.00f;
			id="NewMSF";
		}
		public MembershipFunction(string id,float x1,float x2,float x3,float x4)
		{
			this.x1=x1;
			this.x2=x2;
			this.x3=x3;
			this.x4=x4;
			this.id=id;
		}

		public string Id
		{
			get{return id;}
			set{id=value;}
		}
		public float X1
		{
			get{return x1;}
			set{x1=value;}
		}
		public float X2
		{
			get{return x2;}
			set{x2=value;}
		}
		public float X3
		{
			get{return x3;}
			set{x3=value;}
		}
		public float X4
		{
			get{return x4;}
			set{x4=value;}
		}

		public override string ToString()
		{
			return id;
		}
		/// <summary>
		/// The degree rises linearly from 0 at X1 to 1 at X2, stays 1 through X3, and falls to 0 at
		/// X4. With the defaults, 0.25 gives 4*0.25... no: 2*(0.25-0) = 0.5, and 0.75 gives
		/// -2*(0.75-1) = 0.5.
		/// </summary>
		public float TruthValue(float x)
		{
			float val=0;
			if(x<x1)
				val=0;
			else if(x<x2)
			{
				if(x1<x2)
					val=1/(x2-x1)*(x-x1);
			}
			else if(x<=x3)
				val=1;
			else if(x<x4)
			{
				if(x3<x4)
					val=1/(x3-x4)*(x-x4);
			}
			else 
				val=0;
			return val;
		}
	}
}
