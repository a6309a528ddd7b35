/*
 * Holds plain settable values for one association row: a nested family and its parameter, a
 * parameter, an identity parameter and its value, plus ID and ParentID.
 */
namespace CalviRix.Forms
{
	public class AssociateParameter
	{
		/// <summary>
		/// Shared by all instances. Each constructor call takes its value and then increments it,
		/// so IDs start at 1 and rise by one per object unless ID is set directly.
		/// </summary>
		private static int nextID = 1;

		private int _ID;

		private int _parentID;

		private string _nestedfamily = string.Empty;

		private string _nestedfamilyparameter = string.Empty;

		private string _fmparameter = string.Empty;

		private string _idparameter = string.Empty;

		private string _idvalue = string.Empty;

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
			}
		}

		public int ParentID
		{
			get
			{
				return _parentID;
			}
			set
			{
				_parentID = value;
			}
		}

		public string NestedFamily
		{
			get
			{
				return _nestedfamily;
			}
			set
			{
				_nestedfamily = value;
			}
		}

		public string NestedFamilyParameter
		{
			get
			{
				return _nestedfamilyparameter;
			}
			set
			{
				_nestedfamilyparameter = value;
			}
		}

		public string Parameter
		{
			get
			{
				return _fmparameter;
			}
			set
			{
				_fmparameter = value;
			}
		}

		public string IdentityParameter
		{
			get
			{
				return _idparameter;
			}
			set
			{
				_idparameter = value;
			}
		}

		public string IdentityParameterValue
		{
			get
			{
				return _idvalue;
			}
			set
			{
				_idvalue = value;
			}
		}

		public AssociateParameter()
		{
			ID = nextID++;
		}
	}
}
