using System;
using bravavia.gen.vwrt.vdf;
using bravavia.gen.csu.exception;

namespace bravavia.gen.vwrt
{
    #region Exit State
    /// <summary>
    /// Enumeration denoting the severity of the exit state.
    /// </summary>
    public enum ExitStateType
    {
        /// <summary>
        /// Severity levels that exit states are graded by, from lowest to highest, with Unknown for
        /// an ungraded state.
        /// </summary>
        Informational,
        Warning,
        Error,
        Unknown
    }
    #endregion

    /// <summary>
    /// This is the interface for wrappers around IExportViews.
    /// </summary>
    public interface IExportWrapper
    {
        #region Properties

        /// <summary>
        /// This property encapsulates an object encompassing the data communicated between the
        /// client and the server
        /// </summary>
        Object Export
        {
            // The object here holds the data passed from server back to client.
            get;
            set;
        }

        /// <summary>
        /// This property contains the server operation action block's VA export view
        /// </summary>
        IExportView OA
        {
            // The export view of the server operation's action block.
            get;
            set;
        }

        /// <summary>
        /// This property contains the command to be executed by the server-side executable.
        /// </summary>
        String Command
        {
            // The command that the server-side executable is to carry out.
            get;
            set;
        }

        //Augments the Online signature
        ExitStateType ExitStateType
        {
            // Severity of the exit state, carried alongside the numeric ExitState.
            get;
            set;
        }

        //From Online signature
        int ExitState
        {
            // Numeric exit state code as set by the executable.
            get;
            set;
        }

        /// <summary>
        /// This property contains the message describing an error that occurred
        /// </summary>
        String ExitStateMessage
        {
            // Describes the error behind the exit state when one occurred.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// This is the interface for wrappers around IImportViews.
    /// </summary>
    public interface IImportWrapper
    {
        #region Properties

        /// <summary>
        /// This property encapsulates an object encompassing the data communicated between the
        /// client and the server
        /// </summary>
        Object Import
        {
            // The object here holds the data passed from client to server.
            get;
            set;
        }

        /// <summary>
        /// This property contains the server operation action block's VA import view
        /// </summary>
        IImportView IA
        {
            // The import view of the server operation's action block.
            get;
            set;
        }

        /// <summary>
        /// This property contains the command to be executed by the server-side executable.
        /// </summary>
        String Command
        {
            get;
            set;
        }

        /// <summary>
        /// This property contains the value of a label stored on the work view, indicating the next place to
        /// proceed in the server-side code
        /// </summary>
        String NextLocation
        {
            // A label saved on the work view that tells the server code where to resume.
            get;
            set;
        }

        /// <summary>
        /// The property containing the client's name (if applicable).
        /// NOTE: This will always be null in Batch.
        /// </summary>
        String ClientId
        {
            // Client name, ClientPassword and Dialect below are optional; the interface says they
            // stay null in Batch.
            get;
            set;
        }

        /// <summary>
        /// The property containing the client's password (if applicable).
        /// NOTE: This will always be null in Batch.
        /// </summary>
        String ClientPassword
        {
            get;
            set;
        }

        /// <summary>
        /// The property containing the relational dialect to use (if applicable).
        /// NOTE: This will always be null in Batch.
        /// </summary>
        String Dialect
        {
            get;
            set;
        }

        /// <summary>
        /// Accessor for the exit state of the underlying exe
        /// </summary>
        int ExitState
        {
            // Exit state code of the underlying executable, readable by the caller after the run.
            get;
            set;
        }

        #endregion

    }

    #region Local View
    /// <summary>
    /// Defining a base interface for a local view even though it isn't used in online.
    /// Doing this allows the FreeInstance method to be in the interface.
    /// </summary>
    public interface ILocalView : IView
    {
        /// <summary>
        /// Declared here so local views can be freed through this interface like import and export
        /// views.
        /// </summary>
        void FreeInstance();
    }
    #endregion

    #region Import View
    /// <summary>
    /// This is the interface for import views.
    /// </summary>
    public interface IImportView : IView
    {
        #region Public methods
        /// <summary>
        /// Copies in the import view from another.
        /// </summary>
        /// <param name="view">Another import view of the proper (compile-time) type</param>
        void CopyFrom(IImportView view);

        /// <summary>
        /// Sets the import view from a view descriptor.
        /// </summary>
        /// <param name="vdf">A valid view descriptor.  Null is permitted (equal to nothing set)</param>
        void SetFromVDF(VDF vdf);

        /// <summary>
        /// Returns the generated form (go form) of this import view.
        /// </summary>
        /// <returns>A view descriptor built for the used in this import view instance.</returns>
        VDF GetVDF();

        /// <summary>
        /// A method which gets the .NET GC to tidy up for us.
        /// </summary>
        void FreeInstance();
        #endregion // Public methods
    }
    #endregion

    #region Export View
    /// <summary>
    /// This is the interface for export views.
    /// </summary>
    public interface IExportView : IView
    {
        #region Public methods
        /// <summary>
        /// Copies in the export view from another.
        /// </summary>
        /// <param name="view">Another export view of the proper type</param>
        void CopyFrom(IExportView view);

        /// <summary>
        /// Sets the export view from a view descriptor.
        /// </summary>
        /// <param name="vdf">A valid view descriptor.  Null is permitted (equal to nothing set)</param>
        void SetFromVDF(VDF vdf);

        /// <summary>
        /// Returns the generated form (go form) of this export view.
        /// </summary>
        /// <returns>A view descriptor built for the used in this export view instance.</returns>
        VDF GetVDF();

        /// <summary>
        /// A method which gets the .NET GC to tidy up for us.
        /// </summary>
        void FreeInstance();
        #endregion //Public methods
    }
    #endregion

    /// <summary>
    /// This is the interface of all vwrt.  The main need for the interface is
    /// so that these views can operate on them and not know their
    /// actual implement.  This is for client server and the impact of this is 
    /// that the client and server are inplicitly married to the form/API.  
    /// An alternative to this is to marshall VDFEntry(s) and
    /// send them over the wire and have the client retrieve them with an API or
    /// some form of intellisense.  That was viewed as abit too much overhead and 
    /// coupling of the image plumbing across the wire.
    /// </summary>
    public interface IView
    {
        #region Public methods
        /// <summary>
        /// This method is being created because there is a concern
        /// about the expensive initialization of views.  Creating
        /// all the data for a view when it has occurrs is quite a bit
        /// of work.  We may need to defer in the future as this is performed
        /// on every screen transition.
        /// </summary>
        void Reset();

        /// <summary>
        /// Used to clone views.  We are currently only using this in the
        /// PageBuffer system and the all views clone method is only (9/11/04)
        /// being used to save the state of the page buffer.  The import/export
        /// views clone methods just happen to process on the data associated
        /// with these types of views.
        /// </summary>
        /// <returns>Object containing the view.</returns>
        Object Clone();
        #endregion // Public methods
    }
}
