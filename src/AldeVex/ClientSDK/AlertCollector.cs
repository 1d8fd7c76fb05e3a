using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using AldeVex.ClientSDKCommon;

namespace AldeVex.ClientSDK
{
	/// <summary>
	/// Collects Alerts received from an IGateway until they are retrieved.
	/// </summary>
	public class AlertCollector : IAlertCollector, IDisposable
	{
		/// <summary>
		/// Never reassigned after construction; every subscribe and unsubscribe in this class goes
		/// through it.
		/// </summary>
		private IGateway mGateway					= null;
		private ArrayList mCollections				= new ArrayList();
		/// <summary>
		/// Auto-reset, so each Set releases exactly one waiting RetrieveCollectedAlerts call and
		/// then closes again.
		/// </summary>
		private AutoResetEvent mHasCollections		= new AutoResetEvent(false);
		private bool mIsAlertWithImages				= false;
		private bool mDisposed						= false;

		/// <summary>
		/// Constructor requiring a specified IGateway connection object.
		/// </summary>
		/// <param name="gateway">IGateway</param>
		public AlertCollector(IGateway gateway)
		{
			if(gateway != null)
			{
				mGateway = gateway;
			}
			else
			{
				throw new System.NullReferenceException();
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~AlertCollector()
		{
			Dispose(false);
		}

		/// <summary>
		/// Public method for disposing this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Private method for disposing this object.
		/// </summary>
		/// <param name="disposing">True to dispose managed resources.</param>
		private void Dispose(bool disposing)
		{
			if(!mDisposed)
			{
				try
				{
					if(disposing)
					{
						this.StopCollecting();
						mHasCollections.Close();
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					mDisposed = true;
				}
			}
		}

		/// <summary>
		/// Check if this object has been disposed, and throw an exception if so.
		/// </summary>
		private void CheckIfDisposed()
		{
			if(mDisposed)
			{
				throw new ObjectDisposedException(typeof(AlertCollector).ToString());
			}
		}

		/// <summary>
		/// Starts the process of alert collection by registering for the alert callback.
		/// </summary>
		/// <param name="withImages">True to collect alerts with images.</param>
		public void StartCollecting(bool withImages)
		{
			lock(this)
			{
				// The pending list is emptied on every start, so alerts gathered before a restart
				// are lost.
				CheckIfDisposed();	
				lock(mCollections)
				{
					mCollections.Clear();
				}
				// Removing a handler that was never added is harmless for delegates, so each
				// branch may unsubscribe the other mode unconditionally.
				if(withImages && !mIsAlertWithImages)
				{
					mGateway.AlertReceived -= new AlertEventHandler(mGateway_AlertReceived);
					mGateway.AlertWithImagesReceived += new AlertWithImagesEventHandler(mGateway_AlertReceived);
					mIsAlertWithImages = true;
				}
				else if (!withImages)
				{
					// Removed before it is added, so calling this twice still stores each alert once.
					mGateway.AlertReceived -= new AlertEventHandler(mGateway_AlertReceived);
					mGateway.AlertReceived += new AlertEventHandler(mGateway_AlertReceived);
					mGateway.AlertWithImagesReceived -= new AlertWithImagesEventHandler(mGateway_AlertReceived);
					mIsAlertWithImages = false;
				}
			}
		}


		/// <summary>
		/// Ends the process of alert collection by unregistering for the alert callback.
		/// </summary>
		public void StopCollecting()
		{
			lock(this)
			{
				CheckIfDisposed();			
				// Both events are dropped because StartCollecting may have subscribed to either
				// one.
				mGateway.AlertReceived -= new AlertEventHandler(mGateway_AlertReceived);
				mGateway.AlertWithImagesReceived -= new AlertWithImagesEventHandler(mGateway_AlertReceived);
				mIsAlertWithImages = false;

				lock(mCollections)
				{
					mCollections.Clear();
				}
				// Releases any caller blocked in RetrieveCollectedAlerts, which then returns an
				// empty array.
				mHasCollections.Set();
			}
		}


		/// <summary>
		/// Retrieves all Alerts which were collected since the last time this method was called.
		/// </summary>
		/// <returns>An array of Alerts</returns>
		public Alert[] RetrieveCollectedAlerts()
		{
			CheckIfDisposed();	
			// Blocks with no timeout until an alert arrives or StopCollecting signals.
			mHasCollections.WaitOne();
			// Locks the list rather than this object, so the event callback can add alerts while
			// Start or Stop holds the other lock; they lock the list too when they clear it.
			lock(mCollections)
			{
				Alert[] alerts = new Alert[0];
				if(mCollections.Count > 0)
				{
					alerts = (Alert[])mCollections.ToArray(typeof(Alert));
					mCollections.Clear();
				}
				return alerts;
			}
		}

		/// <summary>
		/// Public implementation of the ToString() method inherited from System.Object.
		/// </summary>
		/// <returns>A string representing text that can be used to identify this object.</returns>
		public override string ToString()
		{
			this.CheckIfDisposed();
			return base.ToString ();
		}

		/// <summary>
		/// Callback for new Alerts which arrive from the VEW Server.
		/// </summary>
		/// <param name="sender">HostGateway source</param>
		/// <param name="e">AlertEventArgs</param>
		private void mGateway_AlertReceived(object sender, AlertEventArgs e)
		{
			// Same lock as RetrieveCollectedAlerts, so an alert added during a drain is kept for
			// the next call.
			lock(mCollections)
			{
				// Null arguments or alerts are dropped without signalling waiters.
				if(e != null && e.ReceivedAlert != null)
				{
					mCollections.Add(e.ReceivedAlert);
					mHasCollections.Set();
				}
			}
		}
	}
}
