using System;
using System.Data;

namespace CallaLio
{
	/// <summary>
	///     Class for setting and returning the value of SQL parameter in runtime.
	///         ParamInOut : This attribute is used to define the parameter type whether
	///                      input or output parameter
	///         ParamDbType : Specify what type of parameter it is.
	///         ParamName ; The name of SQL parameter.
	///         ParamValue : THe value of the parameter.
	/// </summary>
    [Serializable]
	public class InOutParameter : MarshalByRefObject
	{
        /// <summary> Holds the direction of InOutParameter. </summary>
        private string m_sInOutValue;

        /// <summary> Holds data type of InOutParameter. </summary>
        private DbType m_DTDbTypeValue;

        /// <summary> Holds data value of InOutParameter. </summary>
        private object m_objDataValue;

        /// <summary> Holds name of InOutParameter. </summary>
        private string m_sName;
        private readonly string m_sIn = "I";
        private readonly string m_sOut = "O";

        /// <summary> Holds the size of InOutParameter. </summary>
        private int m_iSizeValue;

        /// <summary> Holds the output of InOutParameter. </summary>
        private object m_objOutPut;

        
		/// <summary>
		///     define whether the parameter is input or output.
		/// </summary>
		/// <returns>I=Input Parameter; O=Output Parameter</returns>
		public string ParamInOut
		{
			get
			{
				return m_sInOutValue;
			}
			set
			{
				m_sInOutValue = value;
			}
		}

		/// <summary>
		///     Provide the expression of parameter inout for INPUT parameter.
		/// </summary>
		public string ParamIn
		{
			get
			{
				return m_sIn;
			}
			set
			{
			}
		}

		/// <summary>
		///     Provide the expression of parameter inout for OUTPUT parameter
		/// </summary>
		public string ParamOut
		{
			get
			{
				return m_sOut;
			}
		}

		/// <summary>
		///     The type of parameter 
		/// </summary>
		public DbType ParamDbType
		{
			get
			{
				return m_DTDbTypeValue;
			}
			set
			{
				m_DTDbTypeValue = value;
			}
		}

		/// <summary>
		///     The name of parameter
		/// </summary>
		public string ParamName
		{
			get
			{
				return m_sName;
			}
			set
			{
				m_sName = value;
			}
		}

		/// <summary>
		///     The parameter value
		/// </summary>
		public object ParamValue
		{
			get
			{
				return m_objDataValue;
			}
			set
			{
				m_objDataValue = value;
			}
		}

		/// <summary>
		///     Indicate the size of parameter
		/// </summary>
		public int ParamSize
		{
			get
			{
				return m_iSizeValue;
			}
			set
			{
				m_iSizeValue = value;
			}
		}

		/// <summary>
		///     This is a container for return value if this is an output parameter
		/// </summary>
		public object ParamOutPut
		{
			get
			{
				return m_objOutPut;
			}
			set
			{
				m_objOutPut = value;
			}
		}
	}	
}
