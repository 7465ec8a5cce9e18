/*
 * Fetches models, projects and task-type trees from a REST service as JSON and opens a modal
 * explorer dialog over the models. Preview must run first: it takes the bearer token from the
 * signed-in session and derives the base URL that LoadModels, LoadProjects and LoadTaskTypes all
 * reuse. Every request goes through Get, which returns null on a web error. The loaders then set
 * the Model and Project back-references on each deserialized object, including every nested task
 * type and task.
 */
using System;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;
using Cyvovo.Core.Application;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Windows.Forms;
using System.IO;

namespace Cyvovo.Beldalio.Core.Server
{
    public class RestAPIServerModel
    {
	[JsonProperty("guid")]
	public string GUID = "";
	[JsonProperty("name")]
	public string Name = "";
	[JsonProperty("schema")]
	public string Schema = "";
	[JsonProperty("description")]
	public string Description = "";
	[JsonProperty("modelVersionUsed")]
	public string ModelVersionUsed = "";
	[JsonProperty("isMadeAvailable")]
	public bool IsMadeAvailable = true;
	public override string ToString()
	{ return Name; }
    }

    public class RestAPIServerTaskTypeProperty
    {
	[JsonProperty("datatype")]
	public int   DataType;
	[JsonProperty("doubleVal")]
	public double DoubleVal;
	[JsonProperty("boolVal")]
	public bool   BoolVal;
	[JsonProperty("intVal")]
	public int    IntVal;
	[JsonProperty("name")]
	public string Name = "";
	[JsonProperty("stringVal")]
	public string StringVal = "";
	/// <summary>
	/// Reads the field that matches DataType: 1 gives IntVal, 2 StringVal, 5 BoolVal and 6
	/// DoubleVal. Any other code gives an empty string.
	/// </summary>
	public string GetValue()
	{
		if(DataType == 1) { return IntVal.ToString(); }
		if(DataType == 2) { return StringVal; }
		if(DataType == 5) { return BoolVal.ToString(); }
		if(DataType == 6) { return DoubleVal.ToString(); }
		return "";
	}
    }

    public class RestAPIServerTaskBase
    {
	[JsonProperty("id")]
	public int Id;
	[JsonProperty("orderNumber")]
	public int OrderNumber;
	[JsonProperty("name")]
	public string Name = "";
	[JsonProperty("desc")]
	public string Desc = "";
	[JsonProperty("typeOfTask")]
	public string TypeOfTask = "";
	[JsonProperty("properties")]
	public RestAPIServerTaskTypeProperty[] Properties;
	/// <summary>
	/// Not part of the JSON; LoadProjects and SetProject fill it in after parsing.
	/// </summary>
	[NonSerialized]
	public RestAPIServerProject Project;
    }

    public class RestAPIServerProject : RestAPIServerTaskBase
    {
	[JsonProperty("guid")]
	public string GUID = "";
	[NonSerialized]
	public RestAPIServerModel Model;
	[NonSerialized]
	public long?  LoadedTime;
    }

    public class RestAPIServerTask : RestAPIServerTaskBase
    {
	[JsonProperty("timeOfDefinition")]
	public string TimeOfDefinition = "";
    }

    public class RestAPIServerTaskType : RestAPIServerTaskBase
    {
        [JsonProperty("children")]
	public RestAPIServerTaskType[] Children = null;
        [JsonProperty("tasks")]
	public RestAPIServerTask[] Tasks = null;
    }

    public class RestAPIServerPreview
    {
	readonly static log4net.ILog    m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

	/// <summary>
	/// Both stay null until Preview succeeds, so the load methods should only be called after it.
	/// </summary>
	private string  m_idToken;
	private string  m_baseUrl;
	public RestAPIServerPreview()
	{
	}
	/// <summary>
	/// A WebException, such as a failed connection or an HTTP error status, is logged and returns
	/// null. Other exceptions reach the caller.
	/// </summary>
	protected static string Get(string url, string token)
	{
		var httpRequest = System.Net.WebRequest.Create(url);
		httpRequest.Method = "GET";
		httpRequest.Headers.Add("Authorization", "Bearer " + token);
		try
		{
		var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
		return new System.IO.StreamReader(httpResponse.GetResponseStream()).ReadToEnd();
		} catch(WebException e)
		{
			m_Log.ErrorFormat("Could not get {0} because {1}", url, e.Message);
			return null;
		}
	}
	public List<RestAPIServerModel> LoadModels()
	{
		try
		{
	                // The finally block restores the default cursor even if the request or the
	                // parsing throws.
	                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			string  ret = Get(m_baseUrl + "Models", m_idToken);
			// A null or empty body gives null rather than an empty list.
			if(ret != null && ret.Length > 0)
			{
				return JsonConvert.DeserializeObject<List<RestAPIServerModel>>(ret);
			}
			return null;
                } finally
                {
                       	System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

	}	

	public bool Preview(string url)
	{
		Cyvovo.Core.AccessManagement.IAccessManager iis = ApplicationBase.AccessManager;
		if(!iis.IsSignedIn)
			return false;
		m_idToken  = iis.CurrentSession.Id_token;
		Uri  uri    = new Uri(url);
		m_baseUrl   = String.Format("{0}://{1}/restapi/v1/", uri.Scheme, uri.Host);
		List<RestAPIServerModel>  models = LoadModels();
		// An empty list still opens the dialog. Only a failed request or a null parse stops it
		// here.
		if(models == null)
			return false;
		Cyvovo.Beldalio.Core.Server.UI.ServerRestAPI.RestAPIServerExplorer expo = 
			new Cyvovo.Beldalio.Core.Server.UI.ServerRestAPI.RestAPIServerExplorer(this, models);
		expo.ShowDialog();
		return true;
	}
	public List<RestAPIServerProject> LoadProjects(RestAPIServerModel model)
	{
		string projectJ = Get(m_baseUrl + "Models/" + System.Web.HttpUtility.UrlPathEncode(model.Name) 
				+ "/Projects", m_idToken);
		if(projectJ != null && projectJ.Length > 0)
		{
			List<RestAPIServerProject> projects = JsonConvert.DeserializeObject<List<RestAPIServerProject>>(projectJ);
			if(projects!=null)
			{
				foreach(RestAPIServerProject project in projects)
				{
					project.Model   = model;
					// A project is its own Project, so code that reads Project on any
					// RestAPIServerTaskBase reaches the owning project, whether it holds a
					// project, a task type or a task.
					project.Project = project;
				}
			}
			return projects;
		}
		return null;
	}
	/// <summary>
	/// Walks down through Children so every task type and task at any depth points to the same
	/// project.
	/// </summary>
	private void   SetProject(RestAPIServerProject project, RestAPIServerTaskType task)
	{
		task.Project = project;
		if(task.Children != null)
		{
			foreach(RestAPIServerTaskType t in task.Children)
			{
                        	SetProject(project, t);
                        }
		}
		if(task.Tasks != null)
		{
			foreach(RestAPIServerTask t in task.Tasks)
			{
				t.Project = project;
			}
		}
	}
	public List<RestAPIServerTaskType> LoadTaskTypes(RestAPIServerModel model, RestAPIServerProject project, 
				bool getContent = false)
	{
		string getC = getContent ? "true" : "false";
		// For model "A B", project Id 7 and getContent false, this requests
		// "Models/A%20B/TaskTypes/7?GetContent=false".
		string typeJ = Get(m_baseUrl + "Models"
                                + String.Format("/{0}/TaskTypes/{1}?GetContent={2}", 
					System.Web.HttpUtility.UrlPathEncode(model.Name), project.Id, getC), m_idToken);
                // The stopwatch starts after Get returns, so LoadedTime counts only parsing and
                // linking, not the network request.
                System.Diagnostics.Stopwatch   sw = new System.Diagnostics.Stopwatch(); 
                sw.Start();
		if(typeJ != null && typeJ.Length > 0)
		{
			List<RestAPIServerTaskType> types = JsonConvert.DeserializeObject<List<RestAPIServerTaskType>>(typeJ);
			if(types != null)
			{
                        	foreach(RestAPIServerTaskType t in types)
                        	{
                        	        SetProject(project, t);
                        	}
			 }
			 if(getContent) { project.LoadedTime = sw.ElapsedMilliseconds; 	}
			return types;
		}
		return null;
	}
    }
}
