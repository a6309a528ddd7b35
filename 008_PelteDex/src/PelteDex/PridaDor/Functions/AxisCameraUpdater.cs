using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Revit updater that keeps camera field-of-view regions in step with camera edits and removes
    /// them when cameras are deleted.
    /// </summary>
    public class AxisCameraUpdater : IUpdater, IDisposable
    {

        private AddInId m_appId;
        private UpdaterId m_updaterId;
        public Guid updaterGuid = new Guid("EE15C8B5-CAF0-4042-9ED8-583E7A0ED342");

        /// <summary>
        ///  This class updates the axis Camera 
        /// </summary>
        /// <param name="id">User Add In ID</param>
        public AxisCameraUpdater(AddInId id)
        {
            m_appId = id;
            // The updater id pairs the add-in id with the fixed GUID, so the GUID must stay
            // constant for registration and triggers to match.
            m_updaterId = new UpdaterId(m_appId, updaterGuid);
        }

        /// <summary>
        /// Releases the Revit handles and nulls them, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_appId != null)
            {
                m_appId.Dispose();
                m_appId = null;
            }
            if (m_updaterId != null)
            {
                m_updaterId.Dispose();
                m_updaterId = null;
            }
        }

        /// <summary>
        ///  Execute the Updater. This is called by the Document API
        /// when a Revit event occurs that we are registered
        /// to receive.
        /// </summary>
        /// <param name="data">Holds information about the event for parsing</param>
        public void Execute(UpdaterData data)
        {
            Document doc = data.GetDocument();
            // Family documents hold no placed cameras, so the updater returns without changes.
            if (doc.IsFamilyDocument) return;

            //  Get the list of modified elements (ids)
            List<Element> modifiedCameras = HelperFunctions.GetAxisCamera(doc, data.GetModifiedElementIds().ToList(), "AxisCameraUpdater");

            // Added cameras are collected but only modified cameras are passed to the update.
            List<Element> addedCameras = HelperFunctions.GetAxisCamera(doc, data.GetAddedElementIds().ToList(), "AxisCameraUpdater");

            // Deleted ids cannot be resolved to elements any more, so they are passed on as raw
            // ids.
            List<ElementId> deletedCameras = data.GetDeletedElementIds().ToList();

            // The transaction is created but not started here; the helper calls receive it and
            // handle any start and commit.
            using (Transaction tx = new Transaction(doc, "Update Camera FOV"))
            {
                HelperFunctions.UpdateCameras(doc, modifiedCameras, tx);

                // Skips the delete helper when nothing was deleted.
                if (deletedCameras.Count > 0)
                {
                    HelperFunctions.DeleteCollisionDomains(doc, deletedCameras, tx);
                }
            }
        }

        public UpdaterId GetUpdaterId()
        {
            return m_updaterId;
        }

        public ChangePriority GetChangePriority()
        {
            return ChangePriority.MEPConnections;
        }

        public string GetUpdaterName()
        {
            return "Axis Camera Updater";
        }

        public string GetAdditionalInformation()
        {
            return "Updates axis camera FOVs (Field of Views)";
        }// GetAdditionalInformation
    }
}
