using System;
using System.Windows.Forms;

using MapEditor.Document;
using MapEditor.EditStates;

namespace MapEditor
{
    /// <summary>
    /// Interface for classes that act as a passthrough for the editor state to
    /// allow for more than a 1:1 type-to-instance mapping for each state
    /// object.
    /// </summary>
    interface IEditContext
    {
        /// <summary>
        /// Edit states are looked up by type, name or explicit type, so one state type can have
        /// several instances.
        /// </summary>
        T GetEditState<T>()
            where T : class, IEditState;

        T GetEditState<T>(string name)
            where T : class, IEditState;

        T GetEditState<T>(Type editStateType)
            where T : class, IEditState;

        /// <summary>
        /// Services are looked up by name or type.
        /// </summary>
        T GetEditService<T>(string name)
            where T : class, IEditService;

        T GetEditService<T>(Type editServiceType)
            where T : class, IEditService;
    }
}
