/*
 * Revit dynamic updater that keeps Axis cameras in step with model changes: when triggered, it
 * keeps only the Axis cameras among the modified elements and has helpers update them, and it
 * removes collision domains for deleted element ids. Its identity is the add-in id combined with a
 * fixed GUID. Family documents are ignored.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public class AxisCameraUpdater : IUpdater , IDisposable
    {
        /// <summary>
        /// Combined with the add-in id to form the UpdaterId reported to Revit; a different GUID
        /// would make Revit treat this as a different updater.
        /// </summary>
        public Guid updaterGuid = new Guid("e87cabd1-9282-4221-909e-f7f979fe1b2f");
        private AddInId _appId = null;
        private UpdaterId _updaterId = null;


        /// <summary>
        /// constructor takes the AddInId for the add-in associated with this updater
        /// </summary>
        public AxisCameraUpdater(AddInId id)
        {
            _appId = id;
            _updaterId = new UpdaterId(_appId, updaterGuid);
        }

        /// <summary>
        /// Releases both ids and sets them to null, so GetUpdaterId returns null afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_appId != null)
            {
                _appId.Dispose();
                _appId = null;
            }
            if (_updaterId != null)
            {
                _updaterId.Dispose();
                _updaterId = null;
            }
        }

        public void Execute(UpdaterData data)
        {
            Document doc = data.GetDocument();
            if (doc.IsFamilyDocument) return;
            // The helper narrows the modified ids to Axis cameras; deleted ids are passed on
            // unfiltered because the elements no longer exist to be inspected.
            List<Element> modifiedCameraIds = HelperFunctions.GetAxisCamera(doc, data.GetModifiedElementIds().ToList(), "");
            List<ElementId> deletedCameraIds = data.GetDeletedElementIds().ToList();
            // One named transaction object is passed to both helpers and is disposed when the
            // block ends.
            using (Transaction transaction = new Transaction(doc, "Update Axis Section Box"))
            {
                HelperFunctions.UpdateCameras(doc, modifiedCameraIds, transaction, null, false);

                if (deletedCameraIds.Count > 0)
                {
                    HelperFunctions.DeleteCollisionDomains(doc, deletedCameraIds, transaction);
                }
            }
        }

      
        public UpdaterId GetUpdaterId()
        {
            return _updaterId;
        }

        public ChangePriority GetChangePriority()
        {
            return ChangePriority.FabricationHangerLoads;
        }

        public string GetUpdaterName()
        {
            return "Axis Camera Updater";
        }

        public string GetAdditionalInformation()
        {
            return "Updates the Section Box of Axis camera based on the View Depth parameter parameter";
        }
    }
}
