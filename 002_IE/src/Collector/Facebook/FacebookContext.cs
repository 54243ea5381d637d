/*
 * Carries the state for one Facebook collection: the target object id and type, the OAuth token,
 * the logged-in user id, whether to include coordinates, and a location string.
 * FacebookAuthenticationService reads the user id and writes the token and, when missing, the user
 * id. Every property simply reads or writes its backing field.
 */
using ZENMEREX.NCapture.IE.Extension.Core;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// The Facebook context defines the details of the Facebook URL that will be collected.
    /// </summary>
    public class FacebookContext
    {
        /// <summary>
        /// The string fields start empty rather than null, so the IsNullOrEmpty checks in
        /// FacebookAuthenticationService treat the user as unknown until an id is set.
        /// </summary>
        private string myObjectId = string.Empty;
        private string myAccessToken = string.Empty;
        private FacebookObjectType myObjectType;
        private bool myIncludeCoordinate;
        private string myLoggedInUserId = string.Empty;
        private string myFacebookLocation = string.Empty;

        /// <summary>
        /// Gets or sets the OAuth access token.
        /// </summary>
        public string OAuthAccessToken
        {
            get { return myAccessToken; }
            set 
            {
                myAccessToken = value;
            }
        }

        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        public string ObjectId
        {
            get { return myObjectId; }
            set 
            {                
                myObjectId = value;
            }
        }

        public FacebookObjectType ObjectType
        {
            get { return myObjectType; }
            set 
            {
                myObjectType = value;
            }
        }

        /// <summary>
        /// Authenticate treats an empty value or "0" as no logged-in user and goes straight to a
        /// new login.
        /// </summary>
        public string LoggedInUsertId
        {
            get { return myLoggedInUserId; }
            set
            {
                myLoggedInUserId = value; 
            }
        }

        public bool IncludeCoordinate
        {
            get
            {
                return myIncludeCoordinate;
            }
            set { myIncludeCoordinate = value; }
        }

        public string FacebookLocation 
        {
            get { return myFacebookLocation; }
            set
            {
                myFacebookLocation = value; 
            }
    }
}
}
