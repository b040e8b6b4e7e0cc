/*
 * Holds one line of the devtools overlay: a label plus an optional value. That value is either
 * read from a stored property object or produced by invoking a method through reflection. Each
 * instance takes the next ID from a static counter, and devtools relies on these IDs to find and
 * update the line later. POI_value is called every time devtools rebuilds its text, so a failing
 * method is reported through devtools and then rethrown.
 */
using UnityEngine;
using System;

internal class objectToTrack_cl
{
	
	private string _textToDisplay;	
    
    private object objectToTrack;
    private ObjectToTrack_POI_enum POI_type;
    private object propertyToTrack;
    private genericDelegator methodToRun;
    private string methodToRun_name;
    private UnityEngine.Object[] methodArg_ar;
	
	private int trackerID;
    
    /// <summary>
    /// IDs start at 1 and rise by one per instance; with POI_type method, method must not be null,
    /// since its name is read here.
    /// </summary>
    public objectToTrack_cl(string textToDisplay, ObjectToTrack_POI_enum POI_type = ObjectToTrack_POI_enum.textOnly, object propertyToTrack = null, object objectToTrackWithMethod = null,
                            genericDelegator method = null, params UnityEngine.Object[] method_arg)
    {
		// creating a unique ID for each tracker
		trackerID = ++trackerIDGenerator;
		
		
        _textToDisplay = textToDisplay;
        this.POI_type = POI_type;
		this.objectToTrack = objectToTrackWithMethod;
		
		// arg
		this.methodArg_ar = method_arg;
		
		// for method reflexion
		methodToRun = method;
		// Example of the stored name: a method float GetSpeed() gives SingleGetSpeed( arg ), from
		// the return type's short name followed by the method name.
		if(POI_type == ObjectToTrack_POI_enum.method) 
				methodToRun_name = method.Method.ReturnType.Name + method.Method.Name + "( arg )";         

		// propertyToTrack is kept only for the property type; a boxed number stays the value
		// passed in until update is called again.
		if(POI_type == ObjectToTrack_POI_enum.property) 		this.propertyToTrack = propertyToTrack;
		                       
	}
	
	private static int trackerIDGenerator = 0;

	// Set while a failure is reported: the report rebuilds the display, which reads the value again.
	private static bool reportingError = false;

    public string objectName()
    {
        // Needs objectToTrack to be a UnityEngine.Object; for any other object the as-cast gives
        // null, and reading name throws.
        return (objectToTrack as UnityEngine.Object).name;
    }

    public string TextToDisplay()
    {
        return _textToDisplay;
    }
    
    public bool TextOnly()
    {
        return POI_type == ObjectToTrack_POI_enum.textOnly;
    }
	
	public int getTrackerID()
	{
		return(trackerID);
	}
	
	public static bool isRegistered(int trackerID)
	{
		// Every ID up to the last one issued counts as registered, including 0 and negative
		// values.
		if(trackerIDGenerator >= trackerID) return(true);
		
		return(false);		
	}
	
    public string POI_value()
    {
        string result = string.Empty;
        if(POI_type == ObjectToTrack_POI_enum.textOnly)  return result;
            
        if (POI_type == ObjectToTrack_POI_enum.method)
        {
            try
            {           
                // Invokes the delegate's MethodInfo on objectToTrack rather than on the delegate's
                // own target, so objectToTrack must be the instance the method belongs to, unless
                // the method is static.
                var invoke_result = methodToRun.Method.Invoke(objectToTrack, methodArg_ar);                
				// A null result gives an empty string, shown as "N/A".
				result = Convert.ToString(invoke_result);
            }
            catch(Exception) 
            {
                result = "(error)";

                // The display rebuilt by the report below shows "(error)" instead of failing again.
                if(reportingError) return result;
                reportingError = true;

                if(objectToTrack == null) 
                    {
				  		devtools.tracksVariable(textToDisplay: "error: the method is given but the object is null _ file " + "devtools.cs" + ", class: '" + "objectToTrack_cl() {constructor}" + "' "  , trackerID: devtools.specialID.error); 
                        Debug.LogError(  "error: the method is given but the object is null _ file " + "devtools.cs" + ", class: '" + "objectToTrack_cl() {constructor}" + "' " + 
                                       "\n" +  "method invoked: " + methodToRun_name + ", arg: " + methodArg_ar.ToString());
                    }
                else
                    {
				        devtools.tracksVariable(textToDisplay: "error: the method or arg passed are invalid _ file "+"devtools.cs"+", class: '" + "objectToTrack_cl() {constructor}" + "' " , trackerID: devtools.specialID.error); 
                        Debug.LogError("error: the method or arg passed are invalid _ file " + "devtools.cs" + ", class: '" + "objectToTrack_cl() {constructor}" + "'" +
                                       "\n" + "method invoked: " + methodToRun_name + ", arg: " + methodArg_ar.ToString());
                    } 
                reportingError = false;
                                        
                // The exception leaves POI_value, and with it the display rebuild in
                // devtools.tracksVariable, after the report and the log are done.
                throw;                
           }           
          
        }
        else if(POI_type == ObjectToTrack_POI_enum.property) return (propertyToTrack.ToString());
		if (result == string.Empty) return "N/A";
		return result;
	}
	
	
	public void update(string textToDisplay = "", ObjectToTrack_POI_enum POI_type = ObjectToTrack_POI_enum.textOnly, object propertyToTrack = null, object objectToTrackWithMethod = null,
                       genericDelegator method = null, params UnityEngine.Object[] method_arg)
    {
        _textToDisplay = textToDisplay;

        this.POI_type = POI_type;
        objectToTrack = objectToTrackWithMethod;

        methodArg_ar = method_arg;

        methodToRun = method;
        // Same rules as the constructor, but the ID is kept, so the line stays in its place in the
        // devtools list.
        if (POI_type == ObjectToTrack_POI_enum.method) methodToRun_name = method.Method.ReturnType.Name + method.Method.Name + "( arg )";

        if (POI_type == ObjectToTrack_POI_enum.property) this.propertyToTrack = propertyToTrack; 
    }

}
