/*
 * Client proxy for a SOAP web service. Each operation has a synchronous method that calls Invoke
 * with its name and arguments and casts the first result. Each also has a Begin/End pair that runs
 * the same call asynchronously. All calls go to the Url set in the constructor unless a caller
 * changes it first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace com.taldaza.webservices
{
	/// <summary>
	/// Keeps the debugger from stepping into these proxy methods.
	/// </summary>
	[DebuggerStepThrough]
	[WebServiceBinding(Name = "apaswizardSoap", Namespace = "http://webservices.example/webservices/")]
	[DesignerCategory("code")]
	public class apaswizard : SoapHttpClientProtocol
	{
		public apaswizard()
		{
			// Points at a service on the local machine; assign Url before calling to reach another
			// host.
			this.Url = "http://localhost/webservices/apaswizard.asmx";
		}
		
		/// <summary>
		/// Document/literal, wrapped style: the arguments are sent as child elements of one element
		/// named after the operation, in the service namespace.
		/// </summary>
		[SoapDocumentMethod("http://webservices.example/webservices/CheckUser", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool CheckUser(string email, string password)
		{
			// The name passed to Invoke must match this C# method's name, because the framework
			// looks up the method and its attributes by that name.
			object[] results = this.Invoke("CheckUser", new object[] { email, password });
			// Unboxing to bool throws if the service returns null or another type.
			return (bool)results[0];
		}
		public IAsyncResult BeginCheckUser(string email, string password, AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("CheckUser", new object[] { email, password }, callback, asyncState);
		}
		/// <summary>
		/// Must be given the IAsyncResult returned by BeginCheckUser. EndInvoke blocks until the
		/// reply arrives and rethrows any SOAP fault.
		/// </summary>
		public bool EndCheckUser(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (bool)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/CheckSystem", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool CheckSystem(string category, string id)
		{
			// The category and the id go out in that order as the operation's two parameters.
			object[] results = this.Invoke("CheckSystem", new object[] { category, id });
			return (bool)results[0];
		}
		public IAsyncResult BeginCheckSystem(string category, string id, AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("CheckSystem", new object[] { category, id }, callback, asyncState);
		}
		public bool EndCheckSystem(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (bool)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/GetLatestVersion", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetLatestVersion()
		{
			// Takes no arguments, so an empty array is sent. A null reply comes back as null,
			// since casting to string allows it.
			object[] results = this.Invoke("GetLatestVersion", new object[0]);
			return (string)results[0];
		}
		public IAsyncResult BeginGetLatestVersion(AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("GetLatestVersion", new object[0], callback, asyncState);
		}
		public string EndGetLatestVersion(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (string)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/IsVersionSupported", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool IsVersionSupported(string version)
		{
			// The version string is passed to the service unchanged, and the boolean reply is
			// returned.
			object[] results = this.Invoke("IsVersionSupported", new object[] { version });
			return (bool)results[0];
		}
		public IAsyncResult BeginIsVersionSupported(string version, AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("IsVersionSupported", new object[] { version }, callback, asyncState);
		}
		public bool EndIsVersionSupported(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (bool)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/GetVersionMessage", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetVersionMessage(string version)
		{
			// Returns the service's text for the given version; as with the other string calls, a
			// null reply passes through.
			object[] results = this.Invoke("GetVersionMessage", new object[] { version });
			return (string)results[0];
		}
		public IAsyncResult BeginGetVersionMessage(string version, AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("GetVersionMessage", new object[] { version }, callback, asyncState);
		}
		public string EndGetVersionMessage(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (string)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/GetVersionExpiresBy", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DateTime GetVersionExpiresBy(string version)
		{
			object[] results = this.Invoke("GetVersionExpiresBy", new object[] { version });
			// The reply is unboxed to DateTime, which throws on a null result.
			return (DateTime)results[0];
		}
		public IAsyncResult BeginGetVersionExpiresBy(string version, AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("GetVersionExpiresBy", new object[] { version }, callback, asyncState);
		}
		public DateTime EndGetVersionExpiresBy(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (DateTime)results[0];
		}
		
		[SoapDocumentMethod("http://webservices.example/webservices/GetDateTimeNow", RequestNamespace = "http://webservices.example/webservices/", ResponseNamespace = "http://webservices.example/webservices/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DateTime GetDateTimeNow()
		{
			// Returns the service's current time as read from the reply; no local clock is used.
			object[] results = this.Invoke("GetDateTimeNow", new object[0]);
			return (DateTime)results[0];
		}
		public IAsyncResult BeginGetDateTimeNow(AsyncCallback callback, object asyncState)
		{
			return this.BeginInvoke("GetDateTimeNow", new object[0], callback, asyncState);
		}
		/// <summary>
		/// Blocks until the asynchronous call completes.
		/// </summary>
		public DateTime EndGetDateTimeNow(IAsyncResult asyncResult)
		{
			object[] results = this.EndInvoke(asyncResult);
			return (DateTime)results[0];
		}
	}
}
