using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.EditStates;
using MapEditor.TileSelections;

namespace MapEditor
{
	class EditContext : IEditContext
	{
		#region Edit state related methods
		///<summary>
		///Gets the state of Type T.
		///</summary>
		///<typeparam name="T">The type of state to get.</typeparam>
		public T GetEditState<T>() where T : class, IEditState
		{
			return GetEditState<T>(typeof(T));
		}
		///<summary>
		///Gets the state with the given name.
		///</summary>
		///<param name="name">The name of the state to get.</param>
		public T GetEditState<T>(string name) where T : class, IEditState
		{
			// An unknown name returns null. A registered state of another type also returns null,
			// because of the "as" cast.
			if(_stateNameMap.ContainsKey(name))
				return _states[_stateNameMap[name]] as T;
			else
				return null;
		}
		///<summary>
		///Gets the state of the given type.
		///</summary>
		///<typeparam name="T">The type of state to get.</typeparam>
		public T GetEditState<T>(Type editStateType) where T : class, IEditState
		{
			if(_stateTypeMap.ContainsKey(editStateType))
				return _states[_stateTypeMap[editStateType]] as T;
			else
				return null;
		}
		///<summary>
		///Gets the service with the given name.
		///</summary>
		///<typeparam name="T">The type of the service to return.</typeparam>
		///<param name="name">The name of the service to return.</param>
		public T GetEditService<T>(string name) where T : class, IEditService
		{
			if(_serviceNameMap.ContainsKey(name))
				return _services[_serviceNameMap[name]] as T;
			else
				return null;
		}
		///<summary>
		///Gets the service of the given type, if any.
		///</summary>
		///<typeparam name="T">The type of the service to return.</typeparam>
		public T GetEditService<T>(Type editServiceType) where T : class, IEditService
		{
			// Lookup is by the exact registered runtime type. Asking for a base type or an
			// interface returns null.
			if(_serviceTypeMap.ContainsKey(editServiceType))
				return _services[_serviceTypeMap[editServiceType]] as T;
			else
				return null;
		}
		///<summary>
		///Adds the given EditState to the state list.
		///</summary>
		///<param name="state">The edit state to add to the list of edit states.</param>
		public void Add(IEditState state)
		{
			Type type = state.GetType();
			// States are registered under their runtime type's simple name. Lookups such as
			// "MapState" depend on this naming.
			string name = type.Name;
			
			// The index is read before the Add, so it points at the new entry. Both maps share it
			// with the list.
			int index = _states.Count;
			
			//Add the new state
			_states.Add(state);
			//And add mappings from its name and type...
			_stateNameMap.Add(name, index);
			_stateTypeMap.Add(type, index);
		}
		///<summary>
		///Adds the given EditService to the service list.
		///</summary>
		///<param name="service">The edit service to add to the list of edit services.</param>
		public void Add(IEditService service)
		{
			Type type = service.GetType();
			// Services are named after their concrete type. An interface name like "Migrator" only
			// resolves if a concrete class has that exact name.
			string name = type.Name;
			
			int index = _services.Count;
			
			//Add the new service
			_services.Add(service);
			//And add mappings from its name and type...
			_serviceNameMap.Add(name, index);
			_serviceTypeMap.Add(type, index);
		}
		#endregion

		#region Storage
		private Dictionary<string, int> _stateNameMap = new Dictionary<string, int>();
		private Dictionary<Type, int> _stateTypeMap = new Dictionary<Type, int>();
		private List<IEditState> _states = new List<IEditState>();
		
		private Dictionary<string, int> _serviceNameMap = new Dictionary<string, int>();
		private Dictionary<Type, int> _serviceTypeMap = new Dictionary<Type, int>();
		private List<IEditService> _services = new List<IEditService>();
		#endregion
	}
}
