/*
 * Turns export steps into ProgressChanged events whose OverallPercentage is weighted by stage: 5%
 * for initialization, a share for cameras, a share for floor plans when any exist, and a 5% tail.
 * Initialize stores the camera and floor totals and resets the indices, and each Report method
 * builds an SDProgressEventArgs and raises it through OnProgressChanged. The camera and floor
 * indices recorded by the progress calls let later cancellation and error reports estimate a
 * percentage. Cancellation state lives in an SDCancellationToken created by the constructor.
 */
using System;
using System.Threading;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Progress reporter specific to Site Designer operations,
    /// centralizes progress calculation logic and provides different kinds of granularity
    /// </summary>
    public class SDProgressReporter
    {
        /// <summary>
        /// Raises the event synchronously on the caller's thread; the null-conditional call does
        /// nothing when no handler is subscribed.
        /// </summary>
        protected virtual void OnProgressChanged(SDProgressEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        public event EventHandler<SDProgressEventArgs> ProgressChanged;

        /// <summary>
        /// The totals come only from Initialize, and the floor total also decides whether floor
        /// plans get any weight, so Initialize should run before any progress report.
        /// </summary>
        private int _totalCameras;
        private int _totalFloors;
        /// <summary>
        /// Last indices seen by the camera and floor reports, read back by
        /// CalculateCurrentOverallPercentage for cancel and error events.
        /// </summary>
        private int _currentCameraIndex;
        private int _currentFloorIndex;

        private SDCancellationToken _cancellationToken;

        public SDProgressReporter()
        {
            // Each reporter owns a fresh token, so IsCancelled starts false and the getter returns
            // a token from the start.
            SetCancellationToken(new SDCancellationToken());
        }

        public SDCancellationToken CancellationToken
        {
            get { return _cancellationToken; }
        }

        private void SetCancellationToken(SDCancellationToken value)
        {
            _cancellationToken = value;
        }
        public bool IsCancelled => CancellationToken.IsCancelled;

        public void Cancel()
        {
            // Sets the token before raising the Cancelled event, so a handler that checks
            // IsCancelled already sees true.
            CancellationToken.Cancel();
            ReportCancelled("User requested cancellation");
        }

        // Initialize progress tracking
        public void Initialize(int totalCameras, int totalFloors)
        {
            // Resets both indices to zero so a reused reporter does not carry progress over from
            // an earlier run.
            _totalCameras = totalCameras;
            _totalFloors = totalFloors;
            _currentCameraIndex = 0;
            _currentFloorIndex = 0;
        }

        // Report initialization stage
        public void ReportInitialization(string message, string detail = "")
        {
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.Initializing,
                CurrentStep = 0,
                TotalSteps = 1,
                OverallPercentage = 0,
                Message = message,
                DetailMessage = detail
            };
            OnProgressChanged(args);
        }
        
		// Report camera processing progress
		public void ReportCameraProgress(int cameraIndex, string cameraName, int totalCameras)
		{
			// Stored so that a later cancel or error can recompute the percentage; the
			// totalCameras argument affects only this event and does not replace the total from
			// Initialize.
			_currentCameraIndex = cameraIndex;

			// Example with floors: camera 3 of 10 gives 5 + 0.3 × 70 = 26%.
			int overallPercentage = CalculateOverallPercentage(SDProgressStage.ProcessingCameras, cameraIndex, totalCameras);

			var args = new SDProgressEventArgs
			{
				Stage = SDProgressStage.ProcessingCameras,
				CurrentStep = cameraIndex,
				TotalSteps = totalCameras,
				OverallPercentage = overallPercentage,
				Message = "Processing Cameras",
				DetailMessage = $"{cameraName} - {cameraIndex}/{totalCameras}"
			};

            OnProgressChanged(args);
        }

        // Report floor plan generation progress
        public void ReportFloorPlanProgress(int floorIndex, string floorName, int totalFloors)
        {
            _currentFloorIndex = floorIndex;

            // Example with floors: floor 1 of 4 gives 75 + 0.25 × 20 = 80%.
            int overallPercentage = CalculateOverallPercentage(SDProgressStage.GeneratingFloorPlans, floorIndex, totalFloors);
            
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.GeneratingFloorPlans,
                CurrentStep = floorIndex,
                TotalSteps = totalFloors,
                OverallPercentage = overallPercentage,
                Message = "Generating Floor Plans",
                DetailMessage = floorName
            };
            
            OnProgressChanged(args);
        }

        // Report storing settings stage
        public void ReportStoringSettings(string message = "Storing Site Designer Settings")
        {
            // Uses a fixed 95% instead of the weighted calculation; both weightings start the
            // final 5% slice at 95.
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.StoringSettings,
                CurrentStep = 1,
                TotalSteps = 1,
                OverallPercentage = 95,
                Message = message,
                DetailMessage = ""
            };
            
            OnProgressChanged(args);
        }

        // Report completion
        public void ReportCompleted()
        {
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.Completed,
                CurrentStep = 1,
                TotalSteps = 1,
                OverallPercentage = 100,
                Message = "Export Completed",
                DetailMessage = ""
            };
            
            OnProgressChanged(args);
        }

        // Report cancellation
        public void ReportCancelled(string reason = "")
        {
            // Falls back to 0% when no camera has been reported, even if floor progress exists;
            // the step counts keep their default of 0.
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.Cancelled,
                OverallPercentage = _currentCameraIndex > 0 ? CalculateCurrentOverallPercentage() : 0,
                Message = "Operation Cancelled",
                DetailMessage = reason
            };
            
            OnProgressChanged(args);
        }

        // Report error
        public void ReportError(string message, string detail = "")
        {
            // Unlike cancellation, this always estimates the percentage from the last recorded
            // indices.
            var args = new SDProgressEventArgs
            {
                Stage = SDProgressStage.Error,
                OverallPercentage = CalculateCurrentOverallPercentage(),
                Message = message,
                DetailMessage = detail
            };
            
            OnProgressChanged(args);
        }

        // Calculate weighted overall percentage based on current stage and progress
		private int CalculateOverallPercentage(SDProgressStage stage, int currentStep, int totalSteps)
		{
			// New weights:
			//  - Initialization: 5%
			//  - Cameras: 70% when floorplans exist, otherwise 90%
			//  - Floorplans: 20% (only if floorplans exist)
			//  - Finish: 5%

			bool hasFloorPlans = this._totalFloors > 0;

			// The weights sum to 1.0 either way: 0.05 + 0.70 + 0.20 + 0.05 with floors, or 0.05 +
			// 0.90 + 0.05 without, where cameras absorb the floor share.
			double initializationWeight = 0.05;
			double camerasWeight = hasFloorPlans ? 0.70 : 1.0 - 0.05 - 0.05;
			double floorPlansWeight = hasFloorPlans ? 0.20 : 0.0;
			double completionWeight = 0.05;

			double stageStart = 0;
			double stageSize = 0;

			// Each stage starts after the weights of all earlier stages; Completed, Cancelled,
			// Error and any other stage without a case yield 0.
			switch (stage)
			{
				case SDProgressStage.Initializing:
					stageStart = 0;
					stageSize = initializationWeight * 100;
					break;
				case SDProgressStage.ProcessingCameras:
					// Cameras come right after Initialization regardless of Floorplans
					stageStart = initializationWeight * 100;
					// Guards against division by zero; with no steps the stage reports only its
					// starting point, for example 5% for cameras.
					if (totalSteps > 0)
					{
						stageSize = ((double)currentStep / totalSteps) * camerasWeight * 100;
					}
					break;
				case SDProgressStage.GeneratingFloorPlans:
					// Floorplans come after Cameras
					stageStart = (initializationWeight + camerasWeight) * 100;
					if (totalSteps > 0)
					{
						stageSize = ((double)currentStep / totalSteps) * floorPlansWeight * 100;
					}
					break;
				// Ends at 95 + 5 = 100 under both weightings.
				case SDProgressStage.StoringSettings:
					// Finish remaining weight
					stageStart = (initializationWeight + camerasWeight + floorPlansWeight) * 100;
					stageSize = completionWeight * 100;
					break;
			}

			// Clamps to 100 and truncates toward zero, so 26.7 becomes 26.
			int result = (int)Math.Min(100, stageStart + stageSize);
			return result;
		}

        // Calculate current overall percentage based on last known state
		private int CalculateCurrentOverallPercentage()
		{
			// Mirror CalculateOverallPercentage with new weights
			bool hasFloorPlans = this._totalFloors > 0;

			// New weights:
			//  - Initialization: 5%
			//  - Cameras: 70% when floorplans exist, otherwise 90%
			//  - Floorplans: 20% (only if floorplans exist)
			double initializationWeight = 0.05;
			// Omits the completion weight, so this estimate peaks at 95%: 5 + 70 + 20 with floors,
			// or 5 + 90 without.
			double camerasWeight = hasFloorPlans ? 0.70 : 1.0 - 0.05 - 0.05;
			double floorPlansWeight = hasFloorPlans ? 0.20 : 0.0;

			double result = initializationWeight * 100;

			// Cameras come right after initialization
			if (this._totalCameras > 0)
			{
				// Example with floors: camera index 10 of 10 and floor 2 of 4 give 5 + 70 + 10 =
				// 85%.
				result += ((double)this._currentCameraIndex / this._totalCameras) * camerasWeight * 100;
			}

			if (this._totalFloors > 0)
			{
				result += ((double)this._currentFloorIndex / this._totalFloors) * floorPlansWeight * 100;
			}

			return (int)Math.Min(100, result);
		}
    }
}
