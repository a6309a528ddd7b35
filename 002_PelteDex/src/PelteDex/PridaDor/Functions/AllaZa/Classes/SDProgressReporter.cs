using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

/// <summary>
/// Progress reporter for AllaZa operations
/// Handles progress reporting for camera processing and floor plan generation
/// </summary>
public class SDProgressReporter
{
	/// <summary>
	/// Event raised when progress changes during Site Designer operations
	/// </summary>
	public event EventHandler<SDProgressEventArgs> ProgressChanged;

	/// <summary>
	/// Cancellation token for the operation
	/// </summary>
	public SDCancellationToken CancellationToken { get; }

	/// <summary>
	/// Initializes a new progress reporter with a new cancellation token
	/// </summary>
	public SDProgressReporter() : this(new SDCancellationToken())
	{
	}

	/// <summary>
	/// Initializes a new progress reporter with the given cancellation token
	/// </summary>
	/// <param name="cancellationToken">The cancellation token for the operation</param>
	private SDProgressReporter(SDCancellationToken cancellationToken)
	{
		// The parameterless constructor always supplies a new token, so this is never null.
		CancellationToken = cancellationToken;
	}

	private int _totalCameras;
	private int _totalFloors;
	private int _currentCameraIndex;
	private int _currentFloorIndex;

	/// <summary>
	/// Checks if the operation has been cancelled
	/// </summary>
	public bool IsCancelled => CancellationToken.IsCancelled;

	/// <summary>
	/// Cancels the current operation
	/// </summary>
	public void Cancel()
	{
		CancellationToken.Cancel();
		// The token is set before the event is raised, so handlers that read IsCancelled already
		// see true.
		ReportCancelled("User requested cancellation");
	}

	/// <summary>
	/// Initializes the progress reporter with the total number of cameras and floors
	/// </summary>
	/// <param name="totalCameras">Total number of cameras to process</param>
	/// <param name="totalFloors">Total number of floors to process</param>
	public void Initialize(int totalCameras, int totalFloors)
	{
		// Both indices reset so a reused reporter does not carry progress from an earlier run into
		// cancel or error percentages.
		_totalCameras = totalCameras;
		_totalFloors = totalFloors;
		_currentCameraIndex = 0;
		_currentFloorIndex = 0;
	}

	/// <summary>
	/// Reports initialization progress
	/// </summary>
	/// <param name="message">Initialization message</param>
	/// <param name="detail">Detailed message</param>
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

	/// <summary>
	/// Reports camera processing progress
	/// </summary>
	/// <param name="cameraIndex">Current camera index</param>
	/// <param name="cameraName">Name of the current camera being processed</param>
	/// <param name="totalCameras">Total number of cameras</param>
	public void ReportCameraProgress(int cameraIndex, string cameraName, int totalCameras)
	{
		// The stored index is read later by the parameterless percentage when an error or
		// cancellation is reported.
		_currentCameraIndex = cameraIndex;
		// The total comes from the caller here rather than from Initialize, so the two can differ.
		var percentage = CalculateTotalPercentage(SDProgressStage.ProcessingCameras, cameraIndex, totalCameras);
		
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.ProcessingCameras,
			CurrentStep = cameraIndex,
			TotalSteps = totalCameras,
			OverallPercentage = percentage,
			Message = "Creating camera location files for ACS",
			DetailMessage = $"Processing camera {cameraIndex} of {totalCameras}: {cameraName}"
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Reports floor plan generation progress
	/// </summary>
	/// <param name="floorIndex">Current floor index</param>
	/// <param name="floorName">Name of the current floor being processed</param>
	/// <param name="totalFloors">Total number of floors</param>
	public void ReportFloorPlanProgress(int floorIndex, string floorName, int totalFloors)
	{
		_currentFloorIndex = floorIndex;
		var percentage = CalculateTotalPercentage(SDProgressStage.GeneratingFloorPlans, floorIndex, totalFloors);
		
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.GeneratingFloorPlans,
			CurrentStep = floorIndex,
			TotalSteps = totalFloors,
			OverallPercentage = percentage,
			Message = "Generating Floor Plan Images",
			DetailMessage = floorName
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Reports storing settings progress
	/// </summary>
	/// <param name="message">Storing settings message</param>
	public void ReportStoringSettings(string message = "Storing Site Designer Settings")
	{
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.StoringSettings,
			CurrentStep = 1,
			TotalSteps = 1,
			OverallPercentage = 95, // Storing settings is about 5% of the total process
			Message = message,
			DetailMessage = string.Empty
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Reports completion of the Site Designer generation process
	/// </summary>
	public void ReportCompleted()
	{
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.Completed,
			CurrentStep = 1,
			TotalSteps = 1,
			OverallPercentage = 100,
			Message = "Site Designer generation completed successfully",
			DetailMessage = string.Empty
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Reports cancellation of the Site Designer generation process
	/// </summary>
	/// <param name="reason">Reason for cancellation</param>
	public void ReportCancelled(string reason = "")
	{
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.Cancelled,
			OverallPercentage = _currentCameraIndex > 0 ? CalculateTotalPercentage() : 0,
			Message = "Site Designer generation was cancelled",
			DetailMessage = reason
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Reports error occurrence
	/// </summary>
	/// <param name="message">Error message</param>
	/// <param name="detail">Error details</param>
	public void ReportError(string message, string detail = "")
	{
		var args = new SDProgressEventArgs
		{
			Stage = SDProgressStage.Error,
			OverallPercentage = CalculateTotalPercentage(),
			Message = message,
			DetailMessage = detail
		};
		OnProgressChanged(args);
	}

	/// <summary>
	/// Calculates the total progress percentage based on current stage and step
	/// </summary>
	/// <param name="currentStage">Current progress stage</param>
	/// <param name="currentStep">Current step within the stage</param>
	/// <param name="totalSteps">Total steps in the stage</param>
	/// <returns>Total percentage (0-100)</returns>
	private int CalculateTotalPercentage(SDProgressStage currentStage, int currentStep, int totalSteps)
	{
		// Skip floor plan generation percentage if there are no floors
		var hasFloors = _totalFloors > 0;
		
		// Define stage percentages (adjusted if no floors)
		var initializingPercentage = 0.05; // 5%
		// Stage weights must sum to 1 so the finished stages reach 100: 5% initializing, 70%
		// cameras, 20% floors and 5% storing, or 5%, about 90% and 5% when there are no floors, so
		// cameras absorb the floor share.
		var cameraProcessingPercentage = hasFloors ? 0.7 : 0.8999999999999999; // 70% or about 90% if no floors
		var floorPlanPercentage = hasFloors ? 0.2 : 0.0; // 20% or 0% if no floors
		var storingSettingsPercentage = 0.05; // 5%
		
		// Percentage for completed stages
		double basePercentage = 0;
		
		// Percentage within the current stage
		double stagePercentage = 0;
		
		// Completed, Cancelled and Error have no case and yield 0 here; those stages use fixed
		// values or the parameterless overload.
		switch (currentStage)
		{
			case SDProgressStage.Initializing:
				// We're in the first stage
				basePercentage = 0;
				stagePercentage = initializingPercentage * 100;
				break;
				
			case SDProgressStage.ProcessingCameras:
				// Add the initializing stage completion
				basePercentage = initializingPercentage * 100;
				
				// Calculate progress within the camera processing stage
				if (totalSteps > 0)
				{
					// For example, camera 7 of 10 with floors gives 5 + 0.7 × 0.7 × 100 = 54;
					// without floors it gives 5 + 0.7 × 0.9 × 100, which truncates to 67.
					stagePercentage = ((double)currentStep / totalSteps) * cameraProcessingPercentage * 100;
				}
				break;
				
			case SDProgressStage.GeneratingFloorPlans:
				// Add the initializing and camera processing stages completion
				basePercentage = (initializingPercentage + cameraProcessingPercentage) * 100;
				
				// Calculate progress within the floor plan stage
				if (totalSteps > 0)
				{
					// The base is 75 with floors, so floor 2 of 4 gives 75 + 0.5 × 20 = 85. A zero
					// total leaves only the base.
					stagePercentage = ((double)currentStep / totalSteps) * floorPlanPercentage * 100;
				}
				break;

			// This yields 100 with floors and also without them, because the weights already sum
			// to 1. This differs from the fixed 95 that ReportStoringSettings sends.
			case SDProgressStage.StoringSettings:
				// Add all previous stages completion
				basePercentage = (initializingPercentage + cameraProcessingPercentage + floorPlanPercentage) * 100;
				
				// The storing settings stage is counted as complete
				stagePercentage = storingSettingsPercentage * 100;
				break;
		}
		
		//ensure percentage doesnt exceed 100%
		return (int)Math.Min(100, basePercentage + stagePercentage);
	}
	
	/// <summary>
	/// Calculates the total progress percentage without considering stage and step
	/// </summary>
	/// <returns>Estimated total percentage</returns>
	private int CalculateTotalPercentage()
	{
		// Define stage percentages (adjusted if no floors)
		var hasFloors = _totalFloors > 0;
		var initializingPercentage = 0.05; // 5%
		// These weights must stay in step with the staged overload above, or error and cancel
		// percentages will disagree with the last reported progress.
		var cameraProcessingPercentage = hasFloors ? 0.7 : 0.8999999999999999; // 70% or about 90% if no floors
		var floorPlanPercentage = hasFloors ? 0.2 : 0.0; // 20% or 0% if no floors
		
		// Start with initializing percentage
		double percentage = initializingPercentage * 100;
		
		// Add camera processing progress
		if (_totalCameras > 0)
		{
			// This uses the indices stored by the last Report call against the totals from
			// Initialize, so it returns only 5 until Initialize has set nonzero totals.
			percentage += (((double)_currentCameraIndex / _totalCameras) * cameraProcessingPercentage * 100);
		}
		
		// Add floor plan progress (only if there are floors)
		if (_totalFloors > 0)
		{
			// With floors this adds floor progress on top of camera progress. It assumes the
			// camera index has reached its total once floors begin, or the sum understates
			// progress.
			percentage += (((double)_currentFloorIndex / _totalFloors) * floorPlanPercentage * 100);
		}
		
		//ensure percentage doesnt exceed 100%
		return (int)Math.Min(100, percentage);
	}
	
	/// <summary>
	/// Raises the ProgressChanged event
	/// </summary>
	/// <param name="e">Event arguments</param>
	protected virtual void OnProgressChanged(SDProgressEventArgs e)
	{
		// Handlers run synchronously on the calling thread; an exception from a handler propagates
		// to the reporting method.
		ProgressChanged?.Invoke(this, e);
	}
}
