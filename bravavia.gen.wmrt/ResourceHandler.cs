/*
 * Default procedure-step lifecycle handling: Remove and Transfer delegate to the
 * ProcedureStepManager, WillTransfer closes every open window, and WillReturn does nothing.
 * Request and Response come from the ResourceHelper, whose base class returns null for both.
 */
using System;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
namespace bravavia.gen.wmrt
{
	public class ResourceHandler
	{
		private ResourceHelper _ResourceHelper;
        public ResourceHandler() 
		{
			this.ResourceHelper = new ResourceHelper();
        }

        public ResourceHandler(ResourceHelper helper) 
		{
			this.ResourceHelper = helper;
		}

		protected ResourceHelper ResourceHelper
		{
			get
			{
				return _ResourceHelper;
			}
			set
			{
				_ResourceHelper = value;
			}
		}

		virtual public void Remove(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm )
		{
			psm.Remove();
		}

		virtual public void Transfer(IBusinessSystemManager bsm, ProcedureStepManager psm )
		{
			psm.Transfer();
		}

		virtual public void WillReturn(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm )
		{
		}

		virtual public void WillTransfer(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm )
		{
			CloseAllWindows(bsm, wm, psm);
		}

		virtual public void CloseAllWindows(IBusinessSystemManager bsm, WindowManager wm, ProcedureStepManager psm)
		{
			// The window data is copied out first so that wm.CloseWindow can change OpenWindows
			// without breaking this enumeration.
			System.Collections.ArrayList array = new System.Collections.ArrayList();
			foreach(System.Collections.DictionaryEntry windowEntry in psm.ProcedureStep.OpenWindows)
			{
                array.Add(windowEntry.Value);
			}

			// Windows close in the reverse of the order in which OpenWindows enumerated them.
			array.Reverse();

			foreach(WindowData windowData in array)
			{
				wm.CloseWindow(windowData);
			}
		}

		public object Request
		{
			get
			{
				return this.ResourceHelper.Request;
			}
		}

		public object Response
		{
			get
			{
				return this.ResourceHelper.Response;
			}
		}
	}
}
