/*
 * Holds one flat record of product attributes, and every one of them is text: a private string
 * field per attribute, with a public property that reads and writes it. No member converts, checks
 * or derives anything. Each setter stores exactly the reference it is given, null and empty
 * included, and each getter returns it unchanged. The members do not depend on one another, so
 * they can be set in any order, an unset one stays null, and members with similar names never
 * update each other. Any parsing, defaulting or consistency rule must live in the code that fills
 * or reads an instance.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    /// <summary>
    /// Declares 399 private string fields and 399 matching properties; each property is named as
    /// its field without the leading underscore. No constructor is written, so the compiler's
    /// public parameterless one is used and a new instance has every field null. Equals and
    /// GetHashCode are not overridden. Two instances holding identical text are therefore still
    /// different objects to == and to dictionary keys, and comparing two records needs a
    /// member-by-member check written elsewhere.
    /// </summary>
    public class Properties
    {
        /// <summary>
        /// Each backing field is touched only by the getter and setter of its own property, so
        /// every value has one way in and one way out. Adding an attribute needs a field here and a
        /// property below with the matching name. Fields and properties are declared in the same
        /// relative order, which keeps the two lists parallel.
        /// </summary>
        private string _audioDetection;

        private string _psLine;

        /// <summary>
        /// Separate from _minIllumLightSensBW further down, and the casing of "light" differs
        /// between the two names. Storing one never touches the other, and any lookup of these
        /// members by name must use each exact spelling.
        /// </summary>
        private string _minIllumlightSensColor;

        private string _formFactor;

        /// <summary>
        /// Independent of _h265, whose name starts with a lowercase h, and of _H264profile. None of
        /// these three is filled from another, so a caller that sets only this one leaves the other
        /// two null on a fresh instance.
        /// </summary>
        private string _H264;

        /// <summary>
        /// One of four separate fields, with _verticalFieldOfView, _lensCalcFov and
        /// _lensCalcVerticalFov. None is computed from another. If a caller sets this one to "90",
        /// the other three keep whatever they held before, which is null on a fresh instance.
        /// </summary>
        private string _horizontalFoV;

        private string _imageSensorSize;

        /// <summary>
        /// Kept apart from _maxVideoResolution and the per-codec resolution fields. The class never
        /// compares or copies between them, so they can disagree without anything here noticing.
        /// </summary>
        private string _HDTVResolution;

        private string _snmp;

        private string _builtInSpeaker;

        /// <summary>
        /// _officialCategories, _productCategories, _piaCategory, _compNewsAxisCategory and
        /// _virtualProductCategory are five unrelated strings as far as this class goes. A value
        /// stored in one is not visible through any of the others.
        /// </summary>
        private string _officialCategories;

        /// <summary>
        /// Held as text like everything else, so arithmetic needs a conversion by the reader. With
        /// the stored text "30", int.Parse gives 30. With null, int.Parse throws
        /// ArgumentNullException, and with an empty string it throws FormatException. int.TryParse
        /// returns false and yields 0 in both of those cases.
        /// </summary>
        private string _newProductNumberOfDays;

        /// <summary>
        /// Independent of _operationalTemperatureC and _maxTemperatureIntermittent; none of them
        /// bounds or checks the others, so nothing here stops a stored value from contradicting a
        /// sibling field.
        /// </summary>
        private string _storageTemperature;

        private string _motionJPEG;

        /// <summary>
        /// First of the acc-prefixed fields; _accHumidity, _accCableLengthMm, _accDcInputMaxV,
        /// _accNema250, _accMainMount, _accDcOutputMaxV and _accAcInputMaxV follow further down.
        /// They share only the prefix, not any storage or logic.
        /// </summary>
        private string _accColorNcsRalCode;

        /// <summary>
        /// Not linked to _RS232, _RS422 or _RS485. Setting those three does not build or change
        /// this value, and setting this one does not split into them.
        /// </summary>
        private string _serialConnectors;

        private string _imageSensor;

        /// <summary>
        /// Stands apart from _PoEClass, _PoEonly and the _maxPoEPower fields. The class keeps no
        /// rule tying one of these strings to another, so they are only as consistent as the code
        /// that fills them.
        /// </summary>
        private string _powerOverEthernet;

        private string _ruggedizedEN50155;

        private string _VAPIX;

        /// <summary>
        /// Separate from _sensorSizeMP and _imageSensorSize even though the names overlap; each is
        /// stored and returned on its own.
        /// </summary>
        private string _MPSensor;

        private string _shutterSpeed;

        private string _productCategories;

        /// <summary>
        /// Unrelated in code to _stdWarranty. Both can be set and both can be null, and nothing
        /// here decides which one a reader should prefer.
        /// </summary>
        private string _fiveYearWarranty;

        /// <summary>
        /// One of several power strings, with _maxACPower, _powerConsumptionW, _typicalACPower,
        /// _typicalDCPower, _typicalPoEPower and _poeTotalPower. None of them updates another, and
        /// a value stored here is not checked against any of the rest.
        /// </summary>
        private string _maxDCPower;

        private string _DocmanId;

        /// <summary>
        /// Together with _MaxFPS, _MaxFPSMaxResMJPEG and _maxFPSmaxResH265, this makes four fields
        /// whose names differ in casing as well as suffix. Storing "30" here leaves the other three
        /// as they were.
        /// </summary>
        private string _MaxFPSMaxResH264;

        private string _powerConsumptionW;

        private string _fullDuplexAudio;

        /// <summary>
        /// Only a stored string; the class defines no comparison of its own, and setting this
        /// member changes nothing else.
        /// </summary>
        private string _compare;

        private string _videoMotionDetection;

        private string _WideDynamicRange;

        /// <summary>
        /// _maxPoEPower15WPSE, _maxPoEPower30WPSE, _maxPoEPower60WPSE and _maxPoEPower95PSE are
        /// four separate strings declared in scattered places; the last name has no W before PSE.
        /// There is no table or loop over them, so code that needs all four must name each one.
        /// </summary>
        private string _maxPoEPower30WPSE;

        private string _digitalPanTilt;

        private string _digitalIO;

        private string _TPM;

        private string _audioCodecs;

        private string _marketingSeries;

        /// <summary>
        /// Text rather than bool, so the stored form decides how a reader can test it. bool.Parse
        /// accepts "true" and "True" alike, but throws FormatException on "yes" or an empty string
        /// and ArgumentNullException on null. A plain == check against "true" is case-sensitive, so
        /// "True" would not match.
        /// </summary>
        private string _archived;

        private string _maxPoEPower95PSE;

        private string _dayNightFunc;

        /// <summary>
        /// _numberOfChannels, _channels, _channelsPerIPAddress and _numberAudioChannels are four
        /// independent strings; none is derived from another.
        /// </summary>
        private string _numberOfChannels;

        private string _vendor;

        /// <summary>
        /// Dates here stay as text, and so do _endOfLifeDate, _EndOfSupportDate and
        /// _endOfFWSupportDate. The class never orders or checks them, so an end date earlier than
        /// the release date is stored without complaint.
        /// </summary>
        private string _externalReleaseDate;

        /// <summary>
        /// Independent of _ONVIF; a value in one says nothing about the other as far as this code
        /// goes.
        /// </summary>
        private string _ONVIFProfile;

        private string _piaCategory;

        private string _accHumidity;

        /// <summary>
        /// Separate from _localStorage, _persistentStorageCapacity and the memory card fields; no
        /// field here is filled from another.
        /// </summary>
        private string _localStorageMedia;

        private string _supportsQoS;

        /// <summary>
        /// Start of the approvals strings; _approvalsEnvironment, _approvalsSafety,
        /// _approvalsNetwork, _approvalsWireless, _approvalsEnvironmentExplosive and
        /// _approvalsEnergy follow later. Each holds one string, so several entries can only be
        /// kept as whatever delimited text the writer chose, and this class does not split it.
        /// </summary>
        private string _approvalsEMC;

        private string _supportalIncluded;

        private string _maxPoEPower15WPSE;

        private string _aperture;

        private string _series;

        private string _persistentStorageCapacity;

        private string _approvalsEnvironment;

        /// <summary>
        /// Not connected to _ethernetLinkSpeed; nothing makes the two agree.
        /// </summary>
        private string _gigabitEthernet;

        private string _MaxFPSMaxResMJPEG;

        private string _compNewsAxisCategory;

        /// <summary>
        /// Kept apart from _digitalIO, _numberOfRelays and _wirelessIO; the class keeps no total
        /// across them.
        /// </summary>
        private string _alarmInputsOutputs;

        private string _ipAddressFiltering;

        private string _maxPoEPower60WPSE;

        private string _productLine;

        private string _operationalTemperatureC;

        /// <summary>
        /// Stored as text, so sorting instances by this value with an ordinary string comparison
        /// puts "10" before "9": the first characters, '1' and '9', decide. Numeric order needs
        /// each value converted first, together with a rule for null or empty entries.
        /// </summary>
        private string _sortingPriority;

        private string _competitorCode;

        private string _intelligentVideoCapable;

        private string _sensorSizeMP;

        private string _approvalsSafety;

        private string _ieee8021x;

        private string _spriteId;

        private string _IRLEDs;

        private string _endOfLifeDate;

        private string _edgeVault;

        private string _lensChangeable;

        private string _external;

        private string _channels;

        /// <summary>
        /// Start of the memory card fields; _memoryCardSize, _memoryCardPhysicalSize,
        /// _memoryCardType, _memoryCardSpeedClass, _memoryCardRWSpeed and
        /// _memoryCardAdapterIncluded follow later. None of them depends on this one, so a card
        /// size can be stored even while this field is null.
        /// </summary>
        private string _slotForMemoryCard;

        private string _EndOfSupportDate;

        /// <summary>
        /// Independent of _syncHwId. Setting one does not copy to the other, so any code that keeps
        /// them equal lives outside this class.
        /// </summary>
        private string _hwId;

        private string _PoEClass;

        private string _productFamily;

        private string _vendorType;

        private string _mechPanTilt;

        private string _lensCalcRes;

        private string _localStorage;

        private string _accCableLengthMm;

        private string _ONVIF;

        private string _whiteLEDs;

        /// <summary>
        /// A separate string from _cPlatform; the two names differ by one leading letter, and no
        /// value passes between them.
        /// </summary>
        private string _platform;

        /// <summary>
        /// First of the afi-prefixed fields, with _afiSFPConnector, _afiProcessor and
        /// _afiFlashMemory. These do not feed _processor or any other field.
        /// </summary>
        private string _afiRAM;

        private string _maxVideoResolutionH264;

        private string _httpsEncryption;

        private string _corridorFormat;

        private string _rotationAngles;

        private string _multiLevelPassword;

        private string _RemIRCutFilter;

        private string _builtInMicrophone;

        private string _varifocal;

        private string _H264profile;

        private string _activeTampering;

        private string _accDcInputMaxV;

        private string _progressiveScan;

        /// <summary>
        /// A resolution string kept next to, not computed from, _maxVideoResolutionH264,
        /// _maxVideoResMotionJPEG and _maxVideoResolutionH265.
        /// </summary>
        private string _maxVideoResolution;

        private string _lensMount;

        private string _twoWayAudio;

        private string _officialFullName;

        private string _PoEonly;

        private string _RTCBattery;

        private string _maxVideoResMotionJPEG;

        private string _MaxFPS;

        private string _vandalResistant;

        private string _iPv6;

        private string _DCiris;

        /// <summary>
        /// Separate from _wirelessStandard, _wirelessIO and _approvalsWireless; a value in this one
        /// neither requires nor fills the others.
        /// </summary>
        private string _wireless;

        private string _audioSupport;

        private string _casingMaterial;

        private string _AXISCameraCompanionSupport;

        private string _focalLength;

        private string _scaleQuantity;

        /// <summary>
        /// Kept as text, so comparing two values with string ordering puts "10.1" before "9.0". A
        /// reader ranking them has to parse them first, for example with Version.TryParse when the
        /// text has that dotted shape.
        /// </summary>
        private string _latestFirmwareVersion;

        private string _afiSFPConnector;

        private string _RS232;

        private string _AVHS;

        private string _numberOfPresets;

        private string _channelsPerIPAddress;

        private string _PTZControl;

        private string _afiProcessor;

        private string _RS422;

        private string _guardTourType;

        private string _PTZDrivers;

        private string _deInterlaceFilter;

        private string _rackMount;

        private string _afiFlashMemory;

        private string _zipStream;

        private string _approvalsNetwork;

        private string _RS485;

        private string _IPRating;

        private string _accNema250;

        private string _verticalFieldOfView;

        private string _outdoorReady;

        private string _stdWarranty;

        private string _accMainMount;

        private string _pvcFree;

        private string _vandalRating;

        private string _sustainability;

        private string _effectiveProjectedArea;

        private string _notToBeFollowedBy;

        private string _SFPEnabler;

        private string _accDcOutputMaxV;

        private string _accAcInputMaxV;

        private string _endOfFWSupportDate;

        private string _audioInputType;

        /// <summary>
        /// Independent of _DCiris; the class allows both to be set or both to be null.
        /// </summary>
        private string _PIris;

        private string _irCorrected;

        private string _arcticTemperatureControl;

        private string _targetGrouping;

        private string _prodSelectorMainUnit;

        private string _numberOfRJ12Ports;

        private string _WDRTechnology;

        private string _WDRRangedB;

        private string _audioOutputType;

        private string _storageHumidity;

        private string _lensCalcVerticalFov;

        private string _lensCalcFov;

        private string _lensCalcFocal;

        private string _panCameraType;

        /// <summary>
        /// Separate from _scalingCostH265; neither is used to compute the other.
        /// </summary>
        private string _scalingCost;

        /// <summary>
        /// Opens a run of independent strings that ends with _accessControlStandards and includes
        /// _maxSupportedREXdevices, _supportedOnboardDoors, _credentialValidation,
        /// _thirdPartySystems and _credentials. Counts among them are text and are neither added up
        /// nor checked.
        /// </summary>
        private string _supportedOnboardReaders;

        private string _maxSupportedREXdevices;

        private string _supportedOnboardDoors;

        private string _credentialValidation;

        private string _thirdPartySystems;

        private string _credentials;

        private string _accessControlStandards;

        private string _compQPmap;

        private string _cPlatform;

        private string _plenumRating;

        /// <summary>
        /// Accepts any text. The class does not check that the text forms a URI and does not relate
        /// it to _manuallySetDownloadURL.
        /// </summary>
        private string _url;

        private string _supportsSip;

        private string _pixelPitch;

        private string _maxACPower;

        private string _designedForRepaint;

        /// <summary>
        /// Part of a cluster with _thermalSensorResolution, _thermalSensitivityNETD and
        /// _multipleColorPalettes. None of these is consulted when another is set.
        /// </summary>
        private string _isothermPalettes;

        private string _thermalSensorResolution;

        private string _thermalSensitivityNETD;

        private string _multipleColorPalettes;

        private string _synShockDetection;

        private string _numberOfImageSensors;

        private string _ULListed;

        private string _poeTotalPower;

        private string _approvalsWireless;

        private string _wirelessStandard;

        /// <summary>
        /// First of five lensAdjust fields, with _lensAdjustTilt, _lensAdjustPan, _lensAdjustRoll
        /// and _lensAdjustTwist declared in different places. They hold separate strings and are
        /// not combined anywhere in this class.
        /// </summary>
        private string _lensAdjustRotation;

        private string _lensAdjustTilt;

        private string _lensCalcFPS;

        private string _compatibleProductGroups;

        private string _ACAPId;

        /// <summary>
        /// Flag-like text, like _archived and _promoteNewProduct. Because it is not a bool, null
        /// here is a third state that a reader must map to true or false itself.
        /// </summary>
        private string _hideForConsumers;

        private string _MQTT;

        private string _bruteForceDelayProtection;

        private string _averageBitrate;

        /// <summary>
        /// Starts six independent range strings: this one, _detectionRangeHuman15px,
        /// _identificationRangeHuman12px, _recognitionRangeHuman6px,
        /// _identificationRangeVehicle12px and _detectionRangeVehicle15px. The numbers inside these
        /// names are part of the identifiers only; nothing in the class uses them as values.
        /// </summary>
        private string _recognitionRangeVehicle6px;

        private string _detectionRangeHuman15px;

        private string _signedFirmware;

        /// <summary>
        /// One of three typical power strings, with _typicalACPower and _typicalDCPower. None of
        /// them is taken from or checked against the maximum power fields.
        /// </summary>
        private string _typicalPoEPower;

        private string _imageStabilization;

        private string _typicalACPower;

        private string _identificationRangeHuman12px;

        private string _typicalDCPower;

        private string _recognitionRangeHuman6px;

        private string _identificationRangeVehicle12px;

        private string _detectionRangeVehicle15px;

        private string _approvalsEnvironmentExplosive;

        private string _recycledPlastic;

        private string _PIRSensor;

        private string _digitalZoom;

        private string _irFilter;

        private string _irWavelength;

        /// <summary>
        /// Counterpart to _minIllumlightSensColor, with different casing in the middle of the name;
        /// the two values are stored separately.
        /// </summary>
        private string _minIllumLightSensBW;

        private string _IRWhiteLedRange;

        private string _manuallySetDownloadURL;

        private string _soundPressureLevel;

        private string _numberOfRelays;

        private string _cableEntry;

        private string _memoryCardSize;

        private string _lightfinder;

        private string _syslog;

        private string _NTCIP;

        private string _remoteFocus;

        private string _lowLightTechnology;

        private string _ethernetPortCount;

        private string _memoryCardPhysicalSize;

        private string _memoryCardType;

        private string _barebone;

        /// <summary>
        /// A lowercase-h name beside the uppercase _H264. A reflection lookup for "H265" with the
        /// default case-sensitive binding would not find the h265 property.
        /// </summary>
        private string _h265;

        private string _SMPTE;

        private string _lensAdjustPan;

        /// <summary>
        /// First of the vms-prefixed strings, with _vmsAccessControl, _vmsLiveView, _vmsReplay,
        /// _vmsVideoExport and _vmsGeneral; they share a prefix only.
        /// </summary>
        private string _vmsIntegrations;

        private string _licenseType;

        private string _licenseProdCat;

        private string _vmsAccessControl;

        private string _vmsLiveView;

        private string _vmsReplay;

        private string _vmsVideoExport;

        private string _microsoftActiveDirectory;

        private string _vmsGeneral;

        /// <summary>
        /// Starts a group of independent strings that runs to _minRecommendedMountingHeight. The
        /// minimum and maximum mounting heights are not checked against each other, so a maximum
        /// smaller than the minimum is stored as given.
        /// </summary>
        private string _frequencyResponse;

        private string _soundQuality;

        private string _listeningDistance;

        private string _horizontalSpeakerCoverage;

        private string _maxRecommendedMountingHeight;

        private string _verticalSpeakerCoverage;

        private string _minRecommendedMountingHeight;

        /// <summary>
        /// The port counts, _ethernetPortCount, _poePlusPortCount, _highPoEPortCount,
        /// _poeClass3PortCount and _ethernetUplinkPortCount, are separate text values. The class
        /// keeps no total, so setting four of them to "8" leaves any other count exactly as it was.
        /// </summary>
        private string _poePlusPortCount;

        private string _memoryCardSpeedClass;

        private string _memoryCardRWSpeed;

        private string _memoryCardAdapterIncluded;

        private string _HDMIOutput;

        private string _numberAudioChannels;

        private string _continuousPan;

        /// <summary>
        /// The strings _continuousPan, _panRange, _tiltRange and _tiltSpeed do not depend on
        /// _mechPanTilt or _digitalPanTilt; each may be set while the others are null.
        /// </summary>
        private string _panSpeedDegSec;

        private string _panRange;

        private string _tiltRange;

        private string _tiltSpeed;

        private string _hardCoated;

        private string _portCast;

        private string _trafficLightMode;

        private string _stereoSupport;

        private string _sharpDome;

        private string _focusRecall;

        private string _iCS;

        private string _maxTemperatureIntermittent;

        private string _maxVideoResolutionH265;

        private string _autoTracking;

        private string _analyticsComputeCapability;

        private string _remoteZoom;

        private string _optimizedIR;

        private string _sensorRoll;

        private string _PTRZ;

        private string _ik10Gauge;

        private string _autoBackFocus;

        /// <summary>
        /// Unrelated in code to _digitalZoom, _remoteZoom and _remoteFocus.
        /// </summary>
        private string _opticalZoom;

        private string _laserFocus;

        private string _speedDry;

        private string _defogging;

        private string _gatekeeper;

        private string _levelingAssistant;

        private string _syncHwId;

        private string _secureBoot;

        private string _lensAdjustRoll;

        private string _highPoEPortCount;

        private string _poeClass3PortCount;

        private string _noiseCancellation;

        private string _edgeToEdge;

        private string _echoCancellation;

        /// <summary>
        /// _maxPowerBudgetOnboardReaders, _powerBudgetDC and _powerBudgetPoEClass4 are three
        /// separate strings; no budget is compared with another.
        /// </summary>
        private string _maxPowerBudgetOnboardReaders;

        private string _powerBudgetDC;

        private string _powerBudgetPoEClass4;

        private string _publicAddress;

        private string _audioClips;

        private string _wirelessIO;

        private string _digitalRoll;

        private string _orientationAid;

        private string _autotrackingVersion;

        private string _maxFPSmaxResH265;

        private string _amplifierClass;

        private string _aoaMinObjectSizeHumans;

        private string _amplifierOutputPowerPoEClass4;

        private string _amplifierOutputPowerPoEClass3;

        private string _signedVideo;

        private string _scalingCostH265;

        private string _aoaMinObjectSizeVehicles;

        private string _tamperDetectionHW;

        private string _builtInAmplifier;

        private string _systemStorage;

        private string _lensAdjustTwist;

        private string _poleDiameter;

        private string _promoteNewProduct;

        /// <summary>
        /// The radar strings from here to _radarFrequencyRange are independent.
        /// _radarCoexistenceRadius and _radarCoexistenceMax are not checked against each other.
        /// </summary>
        private string _radarCoexistenceRadius;

        private string _radarHorizontalFieldOfDetection;

        private string _radarCoexistenceMax;

        private string _radarDetectionRangeVehicle;

        private string _maxRadialSpeed;

        private string _radarDetectionRangeHuman;

        private string _radarFrequencyRange;

        private string _monitorsSupported;

        private string _maxCameraCount;

        private string _buzzer;

        private string _raidSupported;

        private string _monitors4KSupported;

        private string _hddIncluded;

        private string _raidConfigured;

        /// <summary>
        /// Not computed from _hddBays and _capacityPerHDD. Setting hddBays to "8" and
        /// capacityPerHDD to "4" leaves rawSystemStorage null on a fresh instance, and the same
        /// holds for _systemStorage.
        /// </summary>
        private string _rawSystemStorage;

        private string _hddBays;

        private string _ethernetUplinkPortCount;

        private string _maxRecommendedDockingStations;

        private string _usbPorts;

        private string _maxRecordingBandwidth;

        private string _bluetooth;

        private string _endToEndEncryption;

        private string _operatingSystem;

        private string _musicStreaming;

        private string _approvalsEnergy;

        private string _includedACSLicenses;

        private string _batteryCapacity;

        private string _gyroscope;

        private string _posSystem;

        private string _vibrate;

        private string _accelerometer;

        /// <summary>
        /// Separate from _sharpDome; the names differ in the casing of "dome" and in the Type
        /// suffix, and no value passes between them.
        /// </summary>
        private string _sharpdomeType;

        private string _ambientLightSensor;

        /// <summary>
        /// Has two leading underscores because its property, _2NVBUSconnector, already starts with
        /// one. Dropping an underscore would give the field the same name as the property, which C#
        /// rejects as a duplicate member.
        /// </summary>
        private string __2NVBUSconnector;

        private string _degreesAboveHorizon;

        private string _multiMicrophone;

        private string _credentialTechnologies;

        private string _audioCoverageAngleBasic;

        private string _audioCoverageAnglePremium;

        private string _cameraBays;

        private string _RFIDFrequency;

        private string _fakraConnectors;

        private string _smaIPConnectors;

        private string _voiceEnhancer;

        private string _readerProtocol;

        private string _readerFeedbackLED;

        private string _integratedDisplay;

        /// <summary>
        /// Independent of _lowLightTechnology and _lightfinder; none of them overrides or fills
        /// another.
        /// </summary>
        private string _lowLight;

        private string _presenceDetection;

        private string _huntGroups;

        private string _keypadBacklight;

        private string _keypadTechnology;

        private string _displayTechnology;

        private string _OSDP;

        private string _readerDataInConnector;

        private string _DTMFTriggers;

        private string _teleCoil;

        private string _NFC;

        private string _callExtDialing;

        private string _DTMFInOut;

        private string _readerDataOutConnector;

        private string _displaySize;

        private string _displayResolution;

        private string _biobasedPlastic;

        private string _subscriptionInterval;

        private string _minFocusDistance;

        private string _smokeAlert;

        private string _usbAccessoryPort;

        private string _privacyFilter;

        private string _horizonStraightening;

        /// <summary>
        /// Independent of _buzzer, and both may hold values at the same time.
        /// </summary>
        private string _buzzerAlarm;

        private string _audioInputConnectors;

        private string _audioOutputConnectors;

        private string _capacityPerHDD;

        private string _processor;

        private string _minRackDepth;

        private string _ethernetLinkSpeed;

        /// <summary>
        /// Only stores text. Nothing in the class rounds any value with it, so _poeTotalPower and
        /// the other power strings are returned exactly as set.
        /// </summary>
        private string _poePowerRoundingMultiple;

        private string _hotSwapPowerSupply;

        /// <summary>
        /// Last field. Like _productCategories and the other category strings, it is not linked to
        /// any of them.
        /// </summary>
        private string _virtualProductCategory;

        /// <summary>
        /// Every property is a direct pass-through to its field with no side effects. The getter
        /// returns the stored reference and the setter overwrites it, so two reads with no write
        /// between them give the same string, and assigning null simply clears the value.
        /// </summary>
        public string audioDetection
        {
            get
            {
                return this._audioDetection;
            }
            set
            {
                this._audioDetection = value;
            }
        }

        public string psLine
        {
            get
            {
                return this._psLine;
            }
            set
            {
                this._psLine = value;
            }
        }

        public string minIllumlightSensColor
        {
            get
            {
                return this._minIllumlightSensColor;
            }
            set
            {
                this._minIllumlightSensColor = value;
            }
        }

        public string formFactor
        {
            get
            {
                return this._formFactor;
            }
            set
            {
                this._formFactor = value;
            }
        }

        /// <summary>
        /// Property names keep the casing of their fields, and that casing varies from one name to
        /// the next: H264 here, audioDetection above. Code that looks members up by name, such as
        /// reflection with default binding, must match each casing exactly.
        /// </summary>
        public string H264
        {
            get
            {
                return this._H264;
            }
            set
            {
                this._H264 = value;
            }
        }

        public string horizontalFoV
        {
            get
            {
                return this._horizontalFoV;
            }
            set
            {
                this._horizontalFoV = value;
            }
        }

        public string imageSensorSize
        {
            get
            {
                return this._imageSensorSize;
            }
            set
            {
                this._imageSensorSize = value;
            }
        }

        public string HDTVResolution
        {
            get
            {
                return this._HDTVResolution;
            }
            set
            {
                this._HDTVResolution = value;
            }
        }

        public string snmp
        {
            get
            {
                return this._snmp;
            }
            set
            {
                this._snmp = value;
            }
        }

        public string builtInSpeaker
        {
            get
            {
                return this._builtInSpeaker;
            }
            set
            {
                this._builtInSpeaker = value;
            }
        }

        public string officialCategories
        {
            get
            {
                return this._officialCategories;
            }
            set
            {
                this._officialCategories = value;
            }
        }

        public string newProductNumberOfDays
        {
            get
            {
                return this._newProductNumberOfDays;
            }
            set
            {
                this._newProductNumberOfDays = value;
            }
        }

        public string storageTemperature
        {
            get
            {
                return this._storageTemperature;
            }
            set
            {
                this._storageTemperature = value;
            }
        }

        public string motionJPEG
        {
            get
            {
                return this._motionJPEG;
            }
            set
            {
                this._motionJPEG = value;
            }
        }

        public string accColorNcsRalCode
        {
            get
            {
                return this._accColorNcsRalCode;
            }
            set
            {
                this._accColorNcsRalCode = value;
            }
        }

        public string serialConnectors
        {
            get
            {
                return this._serialConnectors;
            }
            set
            {
                this._serialConnectors = value;
            }
        }

        public string imageSensor
        {
            get
            {
                return this._imageSensor;
            }
            set
            {
                this._imageSensor = value;
            }
        }

        public string powerOverEthernet
        {
            get
            {
                return this._powerOverEthernet;
            }
            set
            {
                this._powerOverEthernet = value;
            }
        }

        public string ruggedizedEN50155
        {
            get
            {
                return this._ruggedizedEN50155;
            }
            set
            {
                this._ruggedizedEN50155 = value;
            }
        }

        public string VAPIX
        {
            get
            {
                return this._VAPIX;
            }
            set
            {
                this._VAPIX = value;
            }
        }

        public string MPSensor
        {
            get
            {
                return this._MPSensor;
            }
            set
            {
                this._MPSensor = value;
            }
        }

        public string shutterSpeed
        {
            get
            {
                return this._shutterSpeed;
            }
            set
            {
                this._shutterSpeed = value;
            }
        }

        public string productCategories
        {
            get
            {
                return this._productCategories;
            }
            set
            {
                this._productCategories = value;
            }
        }

        public string fiveYearWarranty
        {
            get
            {
                return this._fiveYearWarranty;
            }
            set
            {
                this._fiveYearWarranty = value;
            }
        }

        public string maxDCPower
        {
            get
            {
                return this._maxDCPower;
            }
            set
            {
                this._maxDCPower = value;
            }
        }

        /// <summary>
        /// Compared as plain text by any caller using ==. Trailing spaces or different casing make
        /// two values unequal, because nothing here trims or normalises what is stored.
        /// </summary>
        public string DocmanId
        {
            get
            {
                return this._DocmanId;
            }
            set
            {
                this._DocmanId = value;
            }
        }

        /// <summary>
        /// Returns the text last stored. A reader that wants a frame rate must parse it and decide
        /// what null and an empty string mean, since neither converts to a number.
        /// </summary>
        public string MaxFPSMaxResH264
        {
            get
            {
                return this._MaxFPSMaxResH264;
            }
            set
            {
                this._MaxFPSMaxResH264 = value;
            }
        }

        public string powerConsumptionW
        {
            get
            {
                return this._powerConsumptionW;
            }
            set
            {
                this._powerConsumptionW = value;
            }
        }

        public string fullDuplexAudio
        {
            get
            {
                return this._fullDuplexAudio;
            }
            set
            {
                this._fullDuplexAudio = value;
            }
        }

        /// <summary>
        /// Despite the name, this only stores a string; reading or setting it compares nothing and
        /// affects no other member.
        /// </summary>
        public string compare
        {
            get
            {
                return this._compare;
            }
            set
            {
                this._compare = value;
            }
        }

        public string videoMotionDetection
        {
            get
            {
                return this._videoMotionDetection;
            }
            set
            {
                this._videoMotionDetection = value;
            }
        }

        public string WideDynamicRange
        {
            get
            {
                return this._WideDynamicRange;
            }
            set
            {
                this._WideDynamicRange = value;
            }
        }

        /// <summary>
        /// Parsing this with double.Parse uses the current culture. Under a culture whose decimal
        /// separator is a comma, the text "1.5" is not read as one and a half, so passing
        /// CultureInfo.InvariantCulture keeps the result independent of machine settings.
        /// </summary>
        public string maxPoEPower30WPSE
        {
            get
            {
                return this._maxPoEPower30WPSE;
            }
            set
            {
                this._maxPoEPower30WPSE = value;
            }
        }

        public string digitalPanTilt
        {
            get
            {
                return this._digitalPanTilt;
            }
            set
            {
                this._digitalPanTilt = value;
            }
        }

        public string digitalIO
        {
            get
            {
                return this._digitalIO;
            }
            set
            {
                this._digitalIO = value;
            }
        }

        public string TPM
        {
            get
            {
                return this._TPM;
            }
            set
            {
                this._TPM = value;
            }
        }

        public string audioCodecs
        {
            get
            {
                return this._audioCodecs;
            }
            set
            {
                this._audioCodecs = value;
            }
        }

        public string marketingSeries
        {
            get
            {
                return this._marketingSeries;
            }
            set
            {
                this._marketingSeries = value;
            }
        }

        public string archived
        {
            get
            {
                return this._archived;
            }
            set
            {
                this._archived = value;
            }
        }

        public string maxPoEPower95PSE
        {
            get
            {
                return this._maxPoEPower95PSE;
            }
            set
            {
                this._maxPoEPower95PSE = value;
            }
        }

        public string dayNightFunc
        {
            get
            {
                return this._dayNightFunc;
            }
            set
            {
                this._dayNightFunc = value;
            }
        }

        public string numberOfChannels
        {
            get
            {
                return this._numberOfChannels;
            }
            set
            {
                this._numberOfChannels = value;
            }
        }

        public string vendor
        {
            get
            {
                return this._vendor;
            }
            set
            {
                this._vendor = value;
            }
        }

        /// <summary>
        /// DateTime.Parse on this text also uses the current culture, so the same string can give a
        /// different date, or fail, on a machine with other settings. Parsing with
        /// CultureInfo.InvariantCulture or an exact format gives stable results.
        /// </summary>
        public string externalReleaseDate
        {
            get
            {
                return this._externalReleaseDate;
            }
            set
            {
                this._externalReleaseDate = value;
            }
        }

        public string ONVIFProfile
        {
            get
            {
                return this._ONVIFProfile;
            }
            set
            {
                this._ONVIFProfile = value;
            }
        }

        public string piaCategory
        {
            get
            {
                return this._piaCategory;
            }
            set
            {
                this._piaCategory = value;
            }
        }

        public string accHumidity
        {
            get
            {
                return this._accHumidity;
            }
            set
            {
                this._accHumidity = value;
            }
        }

        public string localStorageMedia
        {
            get
            {
                return this._localStorageMedia;
            }
            set
            {
                this._localStorageMedia = value;
            }
        }

        public string supportsQoS
        {
            get
            {
                return this._supportsQoS;
            }
            set
            {
                this._supportsQoS = value;
            }
        }

        public string approvalsEMC
        {
            get
            {
                return this._approvalsEMC;
            }
            set
            {
                this._approvalsEMC = value;
            }
        }

        public string supportalIncluded
        {
            get
            {
                return this._supportalIncluded;
            }
            set
            {
                this._supportalIncluded = value;
            }
        }

        public string maxPoEPower15WPSE
        {
            get
            {
                return this._maxPoEPower15WPSE;
            }
            set
            {
                this._maxPoEPower15WPSE = value;
            }
        }

        public string aperture
        {
            get
            {
                return this._aperture;
            }
            set
            {
                this._aperture = value;
            }
        }

        public string series
        {
            get
            {
                return this._series;
            }
            set
            {
                this._series = value;
            }
        }

        public string persistentStorageCapacity
        {
            get
            {
                return this._persistentStorageCapacity;
            }
            set
            {
                this._persistentStorageCapacity = value;
            }
        }

        public string approvalsEnvironment
        {
            get
            {
                return this._approvalsEnvironment;
            }
            set
            {
                this._approvalsEnvironment = value;
            }
        }

        public string gigabitEthernet
        {
            get
            {
                return this._gigabitEthernet;
            }
            set
            {
                this._gigabitEthernet = value;
            }
        }

        public string MaxFPSMaxResMJPEG
        {
            get
            {
                return this._MaxFPSMaxResMJPEG;
            }
            set
            {
                this._MaxFPSMaxResMJPEG = value;
            }
        }

        public string compNewsAxisCategory
        {
            get
            {
                return this._compNewsAxisCategory;
            }
            set
            {
                this._compNewsAxisCategory = value;
            }
        }

        public string alarmInputsOutputs
        {
            get
            {
                return this._alarmInputsOutputs;
            }
            set
            {
                this._alarmInputsOutputs = value;
            }
        }

        public string ipAddressFiltering
        {
            get
            {
                return this._ipAddressFiltering;
            }
            set
            {
                this._ipAddressFiltering = value;
            }
        }

        public string maxPoEPower60WPSE
        {
            get
            {
                return this._maxPoEPower60WPSE;
            }
            set
            {
                this._maxPoEPower60WPSE = value;
            }
        }

        public string productLine
        {
            get
            {
                return this._productLine;
            }
            set
            {
                this._productLine = value;
            }
        }

        public string operationalTemperatureC
        {
            get
            {
                return this._operationalTemperatureC;
            }
            set
            {
                this._operationalTemperatureC = value;
            }
        }

        /// <summary>
        /// Sorting with OrderBy(p =&gt; p.sortingPriority) and the default string comparer puts
        /// instances whose value is null ahead of all others, because that comparer ranks null
        /// below every string.
        /// </summary>
        public string sortingPriority
        {
            get
            {
                return this._sortingPriority;
            }
            set
            {
                this._sortingPriority = value;
            }
        }

        public string competitorCode
        {
            get
            {
                return this._competitorCode;
            }
            set
            {
                this._competitorCode = value;
            }
        }

        public string intelligentVideoCapable
        {
            get
            {
                return this._intelligentVideoCapable;
            }
            set
            {
                this._intelligentVideoCapable = value;
            }
        }

        public string sensorSizeMP
        {
            get
            {
                return this._sensorSizeMP;
            }
            set
            {
                this._sensorSizeMP = value;
            }
        }

        public string approvalsSafety
        {
            get
            {
                return this._approvalsSafety;
            }
            set
            {
                this._approvalsSafety = value;
            }
        }

        public string ieee8021x
        {
            get
            {
                return this._ieee8021x;
            }
            set
            {
                this._ieee8021x = value;
            }
        }

        public string spriteId
        {
            get
            {
                return this._spriteId;
            }
            set
            {
                this._spriteId = value;
            }
        }

        public string IRLEDs
        {
            get
            {
                return this._IRLEDs;
            }
            set
            {
                this._IRLEDs = value;
            }
        }

        /// <summary>
        /// Two instances can be ordered by this date only after parsing. As text, the comparison
        /// follows characters, so which value looks later depends entirely on the format the writer
        /// used.
        /// </summary>
        public string endOfLifeDate
        {
            get
            {
                return this._endOfLifeDate;
            }
            set
            {
                this._endOfLifeDate = value;
            }
        }

        public string edgeVault
        {
            get
            {
                return this._edgeVault;
            }
            set
            {
                this._edgeVault = value;
            }
        }

        public string lensChangeable
        {
            get
            {
                return this._lensChangeable;
            }
            set
            {
                this._lensChangeable = value;
            }
        }

        public string external
        {
            get
            {
                return this._external;
            }
            set
            {
                this._external = value;
            }
        }

        public string channels
        {
            get
            {
                return this._channels;
            }
            set
            {
                this._channels = value;
            }
        }

        public string slotForMemoryCard
        {
            get
            {
                return this._slotForMemoryCard;
            }
            set
            {
                this._slotForMemoryCard = value;
            }
        }

        /// <summary>
        /// Starts with a capital E, unlike endOfLifeDate and endOfFWSupportDate, so case-sensitive
        /// name matching must use this exact form.
        /// </summary>
        public string EndOfSupportDate
        {
            get
            {
                return this._EndOfSupportDate;
            }
            set
            {
                this._EndOfSupportDate = value;
            }
        }

        /// <summary>
        /// Usable as a Dictionary&lt;string, T&gt; key only after a null check. Such a dictionary
        /// throws ArgumentNullException for a null key, and every new instance returns null here
        /// until the setter runs.
        /// </summary>
        public string hwId
        {
            get
            {
                return this._hwId;
            }
            set
            {
                this._hwId = value;
            }
        }

        public string PoEClass
        {
            get
            {
                return this._PoEClass;
            }
            set
            {
                this._PoEClass = value;
            }
        }

        public string productFamily
        {
            get
            {
                return this._productFamily;
            }
            set
            {
                this._productFamily = value;
            }
        }

        public string vendorType
        {
            get
            {
                return this._vendorType;
            }
            set
            {
                this._vendorType = value;
            }
        }

        public string mechPanTilt
        {
            get
            {
                return this._mechPanTilt;
            }
            set
            {
                this._mechPanTilt = value;
            }
        }

        public string lensCalcRes
        {
            get
            {
                return this._lensCalcRes;
            }
            set
            {
                this._lensCalcRes = value;
            }
        }

        public string localStorage
        {
            get
            {
                return this._localStorage;
            }
            set
            {
                this._localStorage = value;
            }
        }

        public string accCableLengthMm
        {
            get
            {
                return this._accCableLengthMm;
            }
            set
            {
                this._accCableLengthMm = value;
            }
        }

        public string ONVIF
        {
            get
            {
                return this._ONVIF;
            }
            set
            {
                this._ONVIF = value;
            }
        }

        public string whiteLEDs
        {
            get
            {
                return this._whiteLEDs;
            }
            set
            {
                this._whiteLEDs = value;
            }
        }

        public string platform
        {
            get
            {
                return this._platform;
            }
            set
            {
                this._platform = value;
            }
        }

        public string afiRAM
        {
            get
            {
                return this._afiRAM;
            }
            set
            {
                this._afiRAM = value;
            }
        }

        public string maxVideoResolutionH264
        {
            get
            {
                return this._maxVideoResolutionH264;
            }
            set
            {
                this._maxVideoResolutionH264 = value;
            }
        }

        public string httpsEncryption
        {
            get
            {
                return this._httpsEncryption;
            }
            set
            {
                this._httpsEncryption = value;
            }
        }

        public string corridorFormat
        {
            get
            {
                return this._corridorFormat;
            }
            set
            {
                this._corridorFormat = value;
            }
        }

        public string rotationAngles
        {
            get
            {
                return this._rotationAngles;
            }
            set
            {
                this._rotationAngles = value;
            }
        }

        public string multiLevelPassword
        {
            get
            {
                return this._multiLevelPassword;
            }
            set
            {
                this._multiLevelPassword = value;
            }
        }

        public string RemIRCutFilter
        {
            get
            {
                return this._RemIRCutFilter;
            }
            set
            {
                this._RemIRCutFilter = value;
            }
        }

        public string builtInMicrophone
        {
            get
            {
                return this._builtInMicrophone;
            }
            set
            {
                this._builtInMicrophone = value;
            }
        }

        public string varifocal
        {
            get
            {
                return this._varifocal;
            }
            set
            {
                this._varifocal = value;
            }
        }

        public string H264profile
        {
            get
            {
                return this._H264profile;
            }
            set
            {
                this._H264profile = value;
            }
        }

        public string activeTampering
        {
            get
            {
                return this._activeTampering;
            }
            set
            {
                this._activeTampering = value;
            }
        }

        public string accDcInputMaxV
        {
            get
            {
                return this._accDcInputMaxV;
            }
            set
            {
                this._accDcInputMaxV = value;
            }
        }

        public string progressiveScan
        {
            get
            {
                return this._progressiveScan;
            }
            set
            {
                this._progressiveScan = value;
            }
        }

        public string maxVideoResolution
        {
            get
            {
                return this._maxVideoResolution;
            }
            set
            {
                this._maxVideoResolution = value;
            }
        }

        public string lensMount
        {
            get
            {
                return this._lensMount;
            }
            set
            {
                this._lensMount = value;
            }
        }

        public string twoWayAudio
        {
            get
            {
                return this._twoWayAudio;
            }
            set
            {
                this._twoWayAudio = value;
            }
        }

        public string officialFullName
        {
            get
            {
                return this._officialFullName;
            }
            set
            {
                this._officialFullName = value;
            }
        }

        public string PoEonly
        {
            get
            {
                return this._PoEonly;
            }
            set
            {
                this._PoEonly = value;
            }
        }

        public string RTCBattery
        {
            get
            {
                return this._RTCBattery;
            }
            set
            {
                this._RTCBattery = value;
            }
        }

        public string maxVideoResMotionJPEG
        {
            get
            {
                return this._maxVideoResMotionJPEG;
            }
            set
            {
                this._maxVideoResMotionJPEG = value;
            }
        }

        /// <summary>
        /// Not a maximum computed over the other frame-rate properties; it returns whatever was
        /// last assigned.
        /// </summary>
        public string MaxFPS
        {
            get
            {
                return this._MaxFPS;
            }
            set
            {
                this._MaxFPS = value;
            }
        }

        public string vandalResistant
        {
            get
            {
                return this._vandalResistant;
            }
            set
            {
                this._vandalResistant = value;
            }
        }

        /// <summary>
        /// A lowercase i followed by an uppercase P; a lookup by any other casing of this name
        /// misses it under case-sensitive matching.
        /// </summary>
        public string iPv6
        {
            get
            {
                return this._iPv6;
            }
            set
            {
                this._iPv6 = value;
            }
        }

        public string DCiris
        {
            get
            {
                return this._DCiris;
            }
            set
            {
                this._DCiris = value;
            }
        }

        public string wireless
        {
            get
            {
                return this._wireless;
            }
            set
            {
                this._wireless = value;
            }
        }

        public string audioSupport
        {
            get
            {
                return this._audioSupport;
            }
            set
            {
                this._audioSupport = value;
            }
        }

        public string casingMaterial
        {
            get
            {
                return this._casingMaterial;
            }
            set
            {
                this._casingMaterial = value;
            }
        }

        public string AXISCameraCompanionSupport
        {
            get
            {
                return this._AXISCameraCompanionSupport;
            }
            set
            {
                this._AXISCameraCompanionSupport = value;
            }
        }

        public string focalLength
        {
            get
            {
                return this._focalLength;
            }
            set
            {
                this._focalLength = value;
            }
        }

        public string scaleQuantity
        {
            get
            {
                return this._scaleQuantity;
            }
            set
            {
                this._scaleQuantity = value;
            }
        }

        public string latestFirmwareVersion
        {
            get
            {
                return this._latestFirmwareVersion;
            }
            set
            {
                this._latestFirmwareVersion = value;
            }
        }

        public string afiSFPConnector
        {
            get
            {
                return this._afiSFPConnector;
            }
            set
            {
                this._afiSFPConnector = value;
            }
        }

        public string RS232
        {
            get
            {
                return this._RS232;
            }
            set
            {
                this._RS232 = value;
            }
        }

        public string AVHS
        {
            get
            {
                return this._AVHS;
            }
            set
            {
                this._AVHS = value;
            }
        }

        public string numberOfPresets
        {
            get
            {
                return this._numberOfPresets;
            }
            set
            {
                this._numberOfPresets = value;
            }
        }

        public string channelsPerIPAddress
        {
            get
            {
                return this._channelsPerIPAddress;
            }
            set
            {
                this._channelsPerIPAddress = value;
            }
        }

        public string PTZControl
        {
            get
            {
                return this._PTZControl;
            }
            set
            {
                this._PTZControl = value;
            }
        }

        public string afiProcessor
        {
            get
            {
                return this._afiProcessor;
            }
            set
            {
                this._afiProcessor = value;
            }
        }

        public string RS422
        {
            get
            {
                return this._RS422;
            }
            set
            {
                this._RS422 = value;
            }
        }

        public string guardTourType
        {
            get
            {
                return this._guardTourType;
            }
            set
            {
                this._guardTourType = value;
            }
        }

        public string PTZDrivers
        {
            get
            {
                return this._PTZDrivers;
            }
            set
            {
                this._PTZDrivers = value;
            }
        }

        public string deInterlaceFilter
        {
            get
            {
                return this._deInterlaceFilter;
            }
            set
            {
                this._deInterlaceFilter = value;
            }
        }

        public string rackMount
        {
            get
            {
                return this._rackMount;
            }
            set
            {
                this._rackMount = value;
            }
        }

        public string afiFlashMemory
        {
            get
            {
                return this._afiFlashMemory;
            }
            set
            {
                this._afiFlashMemory = value;
            }
        }

        public string zipStream
        {
            get
            {
                return this._zipStream;
            }
            set
            {
                this._zipStream = value;
            }
        }

        public string approvalsNetwork
        {
            get
            {
                return this._approvalsNetwork;
            }
            set
            {
                this._approvalsNetwork = value;
            }
        }

        public string RS485
        {
            get
            {
                return this._RS485;
            }
            set
            {
                this._RS485 = value;
            }
        }

        public string IPRating
        {
            get
            {
                return this._IPRating;
            }
            set
            {
                this._IPRating = value;
            }
        }

        public string accNema250
        {
            get
            {
                return this._accNema250;
            }
            set
            {
                this._accNema250 = value;
            }
        }

        public string verticalFieldOfView
        {
            get
            {
                return this._verticalFieldOfView;
            }
            set
            {
                this._verticalFieldOfView = value;
            }
        }

        public string outdoorReady
        {
            get
            {
                return this._outdoorReady;
            }
            set
            {
                this._outdoorReady = value;
            }
        }

        public string stdWarranty
        {
            get
            {
                return this._stdWarranty;
            }
            set
            {
                this._stdWarranty = value;
            }
        }

        public string accMainMount
        {
            get
            {
                return this._accMainMount;
            }
            set
            {
                this._accMainMount = value;
            }
        }

        public string pvcFree
        {
            get
            {
                return this._pvcFree;
            }
            set
            {
                this._pvcFree = value;
            }
        }

        public string vandalRating
        {
            get
            {
                return this._vandalRating;
            }
            set
            {
                this._vandalRating = value;
            }
        }

        public string sustainability
        {
            get
            {
                return this._sustainability;
            }
            set
            {
                this._sustainability = value;
            }
        }

        public string effectiveProjectedArea
        {
            get
            {
                return this._effectiveProjectedArea;
            }
            set
            {
                this._effectiveProjectedArea = value;
            }
        }

        public string notToBeFollowedBy
        {
            get
            {
                return this._notToBeFollowedBy;
            }
            set
            {
                this._notToBeFollowedBy = value;
            }
        }

        public string SFPEnabler
        {
            get
            {
                return this._SFPEnabler;
            }
            set
            {
                this._SFPEnabler = value;
            }
        }

        public string accDcOutputMaxV
        {
            get
            {
                return this._accDcOutputMaxV;
            }
            set
            {
                this._accDcOutputMaxV = value;
            }
        }

        public string accAcInputMaxV
        {
            get
            {
                return this._accAcInputMaxV;
            }
            set
            {
                this._accAcInputMaxV = value;
            }
        }

        public string endOfFWSupportDate
        {
            get
            {
                return this._endOfFWSupportDate;
            }
            set
            {
                this._endOfFWSupportDate = value;
            }
        }

        public string audioInputType
        {
            get
            {
                return this._audioInputType;
            }
            set
            {
                this._audioInputType = value;
            }
        }

        public string PIris
        {
            get
            {
                return this._PIris;
            }
            set
            {
                this._PIris = value;
            }
        }

        public string irCorrected
        {
            get
            {
                return this._irCorrected;
            }
            set
            {
                this._irCorrected = value;
            }
        }

        public string arcticTemperatureControl
        {
            get
            {
                return this._arcticTemperatureControl;
            }
            set
            {
                this._arcticTemperatureControl = value;
            }
        }

        public string targetGrouping
        {
            get
            {
                return this._targetGrouping;
            }
            set
            {
                this._targetGrouping = value;
            }
        }

        public string prodSelectorMainUnit
        {
            get
            {
                return this._prodSelectorMainUnit;
            }
            set
            {
                this._prodSelectorMainUnit = value;
            }
        }

        public string numberOfRJ12Ports
        {
            get
            {
                return this._numberOfRJ12Ports;
            }
            set
            {
                this._numberOfRJ12Ports = value;
            }
        }

        public string WDRTechnology
        {
            get
            {
                return this._WDRTechnology;
            }
            set
            {
                this._WDRTechnology = value;
            }
        }

        /// <summary>
        /// If the stored text carries a unit or any other suffix, int.Parse throws FormatException
        /// on it, so a reader needs to strip that part before converting.
        /// </summary>
        public string WDRRangedB
        {
            get
            {
                return this._WDRRangedB;
            }
            set
            {
                this._WDRRangedB = value;
            }
        }

        public string audioOutputType
        {
            get
            {
                return this._audioOutputType;
            }
            set
            {
                this._audioOutputType = value;
            }
        }

        public string storageHumidity
        {
            get
            {
                return this._storageHumidity;
            }
            set
            {
                this._storageHumidity = value;
            }
        }

        public string lensCalcVerticalFov
        {
            get
            {
                return this._lensCalcVerticalFov;
            }
            set
            {
                this._lensCalcVerticalFov = value;
            }
        }

        public string lensCalcFov
        {
            get
            {
                return this._lensCalcFov;
            }
            set
            {
                this._lensCalcFov = value;
            }
        }

        public string lensCalcFocal
        {
            get
            {
                return this._lensCalcFocal;
            }
            set
            {
                this._lensCalcFocal = value;
            }
        }

        public string panCameraType
        {
            get
            {
                return this._panCameraType;
            }
            set
            {
                this._panCameraType = value;
            }
        }

        public string scalingCost
        {
            get
            {
                return this._scalingCost;
            }
            set
            {
                this._scalingCost = value;
            }
        }

        public string supportedOnboardReaders
        {
            get
            {
                return this._supportedOnboardReaders;
            }
            set
            {
                this._supportedOnboardReaders = value;
            }
        }

        public string maxSupportedREXdevices
        {
            get
            {
                return this._maxSupportedREXdevices;
            }
            set
            {
                this._maxSupportedREXdevices = value;
            }
        }

        public string supportedOnboardDoors
        {
            get
            {
                return this._supportedOnboardDoors;
            }
            set
            {
                this._supportedOnboardDoors = value;
            }
        }

        public string credentialValidation
        {
            get
            {
                return this._credentialValidation;
            }
            set
            {
                this._credentialValidation = value;
            }
        }

        public string thirdPartySystems
        {
            get
            {
                return this._thirdPartySystems;
            }
            set
            {
                this._thirdPartySystems = value;
            }
        }

        public string credentials
        {
            get
            {
                return this._credentials;
            }
            set
            {
                this._credentials = value;
            }
        }

        public string accessControlStandards
        {
            get
            {
                return this._accessControlStandards;
            }
            set
            {
                this._accessControlStandards = value;
            }
        }

        public string compQPmap
        {
            get
            {
                return this._compQPmap;
            }
            set
            {
                this._compQPmap = value;
            }
        }

        public string cPlatform
        {
            get
            {
                return this._cPlatform;
            }
            set
            {
                this._cPlatform = value;
            }
        }

        public string plenumRating
        {
            get
            {
                return this._plenumRating;
            }
            set
            {
                this._plenumRating = value;
            }
        }

        /// <summary>
        /// The getter returns whatever was set, including relative or malformed text. Uri.TryCreate
        /// can test the value before use, and an empty or null value yields no Uri.
        /// </summary>
        public string url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        public string supportsSip
        {
            get
            {
                return this._supportsSip;
            }
            set
            {
                this._supportsSip = value;
            }
        }

        public string pixelPitch
        {
            get
            {
                return this._pixelPitch;
            }
            set
            {
                this._pixelPitch = value;
            }
        }

        public string maxACPower
        {
            get
            {
                return this._maxACPower;
            }
            set
            {
                this._maxACPower = value;
            }
        }

        public string designedForRepaint
        {
            get
            {
                return this._designedForRepaint;
            }
            set
            {
                this._designedForRepaint = value;
            }
        }

        public string isothermPalettes
        {
            get
            {
                return this._isothermPalettes;
            }
            set
            {
                this._isothermPalettes = value;
            }
        }

        public string thermalSensorResolution
        {
            get
            {
                return this._thermalSensorResolution;
            }
            set
            {
                this._thermalSensorResolution = value;
            }
        }

        public string thermalSensitivityNETD
        {
            get
            {
                return this._thermalSensitivityNETD;
            }
            set
            {
                this._thermalSensitivityNETD = value;
            }
        }

        public string multipleColorPalettes
        {
            get
            {
                return this._multipleColorPalettes;
            }
            set
            {
                this._multipleColorPalettes = value;
            }
        }

        public string synShockDetection
        {
            get
            {
                return this._synShockDetection;
            }
            set
            {
                this._synShockDetection = value;
            }
        }

        public string numberOfImageSensors
        {
            get
            {
                return this._numberOfImageSensors;
            }
            set
            {
                this._numberOfImageSensors = value;
            }
        }

        public string ULListed
        {
            get
            {
                return this._ULListed;
            }
            set
            {
                this._ULListed = value;
            }
        }

        /// <summary>
        /// Adding two of these values with + joins the text: "15" + "30" gives "1530", not 45.
        /// Totals need each value parsed first.
        /// </summary>
        public string poeTotalPower
        {
            get
            {
                return this._poeTotalPower;
            }
            set
            {
                this._poeTotalPower = value;
            }
        }

        public string approvalsWireless
        {
            get
            {
                return this._approvalsWireless;
            }
            set
            {
                this._approvalsWireless = value;
            }
        }

        public string wirelessStandard
        {
            get
            {
                return this._wirelessStandard;
            }
            set
            {
                this._wirelessStandard = value;
            }
        }

        public string lensAdjustRotation
        {
            get
            {
                return this._lensAdjustRotation;
            }
            set
            {
                this._lensAdjustRotation = value;
            }
        }

        public string lensAdjustTilt
        {
            get
            {
                return this._lensAdjustTilt;
            }
            set
            {
                this._lensAdjustTilt = value;
            }
        }

        public string lensCalcFPS
        {
            get
            {
                return this._lensCalcFPS;
            }
            set
            {
                this._lensCalcFPS = value;
            }
        }

        public string compatibleProductGroups
        {
            get
            {
                return this._compatibleProductGroups;
            }
            set
            {
                this._compatibleProductGroups = value;
            }
        }

        public string ACAPId
        {
            get
            {
                return this._ACAPId;
            }
            set
            {
                this._ACAPId = value;
            }
        }

        /// <summary>
        /// Filtering with p.hideForConsumers == "true" drops records holding null, "True" or
        /// "TRUE". string.Equals with StringComparison.OrdinalIgnoreCase accepts the last two but
        /// still does not match null.
        /// </summary>
        public string hideForConsumers
        {
            get
            {
                return this._hideForConsumers;
            }
            set
            {
                this._hideForConsumers = value;
            }
        }

        public string MQTT
        {
            get
            {
                return this._MQTT;
            }
            set
            {
                this._MQTT = value;
            }
        }

        public string bruteForceDelayProtection
        {
            get
            {
                return this._bruteForceDelayProtection;
            }
            set
            {
                this._bruteForceDelayProtection = value;
            }
        }

        public string averageBitrate
        {
            get
            {
                return this._averageBitrate;
            }
            set
            {
                this._averageBitrate = value;
            }
        }

        public string recognitionRangeVehicle6px
        {
            get
            {
                return this._recognitionRangeVehicle6px;
            }
            set
            {
                this._recognitionRangeVehicle6px = value;
            }
        }

        public string detectionRangeHuman15px
        {
            get
            {
                return this._detectionRangeHuman15px;
            }
            set
            {
                this._detectionRangeHuman15px = value;
            }
        }

        public string signedFirmware
        {
            get
            {
                return this._signedFirmware;
            }
            set
            {
                this._signedFirmware = value;
            }
        }

        /// <summary>
        /// Comparing this with one of the maxPoEPower values needs both parsed. As text, "9" is
        /// greater than "25", because '9' is greater than '2'.
        /// </summary>
        public string typicalPoEPower
        {
            get
            {
                return this._typicalPoEPower;
            }
            set
            {
                this._typicalPoEPower = value;
            }
        }

        public string imageStabilization
        {
            get
            {
                return this._imageStabilization;
            }
            set
            {
                this._imageStabilization = value;
            }
        }

        public string typicalACPower
        {
            get
            {
                return this._typicalACPower;
            }
            set
            {
                this._typicalACPower = value;
            }
        }

        public string identificationRangeHuman12px
        {
            get
            {
                return this._identificationRangeHuman12px;
            }
            set
            {
                this._identificationRangeHuman12px = value;
            }
        }

        public string typicalDCPower
        {
            get
            {
                return this._typicalDCPower;
            }
            set
            {
                this._typicalDCPower = value;
            }
        }

        public string recognitionRangeHuman6px
        {
            get
            {
                return this._recognitionRangeHuman6px;
            }
            set
            {
                this._recognitionRangeHuman6px = value;
            }
        }

        public string identificationRangeVehicle12px
        {
            get
            {
                return this._identificationRangeVehicle12px;
            }
            set
            {
                this._identificationRangeVehicle12px = value;
            }
        }

        public string detectionRangeVehicle15px
        {
            get
            {
                return this._detectionRangeVehicle15px;
            }
            set
            {
                this._detectionRangeVehicle15px = value;
            }
        }

        public string approvalsEnvironmentExplosive
        {
            get
            {
                return this._approvalsEnvironmentExplosive;
            }
            set
            {
                this._approvalsEnvironmentExplosive = value;
            }
        }

        public string recycledPlastic
        {
            get
            {
                return this._recycledPlastic;
            }
            set
            {
                this._recycledPlastic = value;
            }
        }

        public string PIRSensor
        {
            get
            {
                return this._PIRSensor;
            }
            set
            {
                this._PIRSensor = value;
            }
        }

        public string digitalZoom
        {
            get
            {
                return this._digitalZoom;
            }
            set
            {
                this._digitalZoom = value;
            }
        }

        public string irFilter
        {
            get
            {
                return this._irFilter;
            }
            set
            {
                this._irFilter = value;
            }
        }

        public string irWavelength
        {
            get
            {
                return this._irWavelength;
            }
            set
            {
                this._irWavelength = value;
            }
        }

        public string minIllumLightSensBW
        {
            get
            {
                return this._minIllumLightSensBW;
            }
            set
            {
                this._minIllumLightSensBW = value;
            }
        }

        public string IRWhiteLedRange
        {
            get
            {
                return this._IRWhiteLedRange;
            }
            set
            {
                this._IRWhiteLedRange = value;
            }
        }

        /// <summary>
        /// Independent of url. A reader choosing between the two has to set its own precedence,
        /// because neither property falls back to the other when null.
        /// </summary>
        public string manuallySetDownloadURL
        {
            get
            {
                return this._manuallySetDownloadURL;
            }
            set
            {
                this._manuallySetDownloadURL = value;
            }
        }

        public string soundPressureLevel
        {
            get
            {
                return this._soundPressureLevel;
            }
            set
            {
                this._soundPressureLevel = value;
            }
        }

        public string numberOfRelays
        {
            get
            {
                return this._numberOfRelays;
            }
            set
            {
                this._numberOfRelays = value;
            }
        }

        public string cableEntry
        {
            get
            {
                return this._cableEntry;
            }
            set
            {
                this._cableEntry = value;
            }
        }

        public string memoryCardSize
        {
            get
            {
                return this._memoryCardSize;
            }
            set
            {
                this._memoryCardSize = value;
            }
        }

        public string lightfinder
        {
            get
            {
                return this._lightfinder;
            }
            set
            {
                this._lightfinder = value;
            }
        }

        public string syslog
        {
            get
            {
                return this._syslog;
            }
            set
            {
                this._syslog = value;
            }
        }

        public string NTCIP
        {
            get
            {
                return this._NTCIP;
            }
            set
            {
                this._NTCIP = value;
            }
        }

        public string remoteFocus
        {
            get
            {
                return this._remoteFocus;
            }
            set
            {
                this._remoteFocus = value;
            }
        }

        public string lowLightTechnology
        {
            get
            {
                return this._lowLightTechnology;
            }
            set
            {
                this._lowLightTechnology = value;
            }
        }

        /// <summary>
        /// Counting ports across several of these properties needs each value parsed. With "4" in
        /// one and null in another, int.TryParse gives 4 and 0, so the total is 4 only if null is
        /// meant as zero.
        /// </summary>
        public string ethernetPortCount
        {
            get
            {
                return this._ethernetPortCount;
            }
            set
            {
                this._ethernetPortCount = value;
            }
        }

        public string memoryCardPhysicalSize
        {
            get
            {
                return this._memoryCardPhysicalSize;
            }
            set
            {
                this._memoryCardPhysicalSize = value;
            }
        }

        public string memoryCardType
        {
            get
            {
                return this._memoryCardType;
            }
            set
            {
                this._memoryCardType = value;
            }
        }

        public string barebone
        {
            get
            {
                return this._barebone;
            }
            set
            {
                this._barebone = value;
            }
        }

        public string h265
        {
            get
            {
                return this._h265;
            }
            set
            {
                this._h265 = value;
            }
        }

        public string SMPTE
        {
            get
            {
                return this._SMPTE;
            }
            set
            {
                this._SMPTE = value;
            }
        }

        public string lensAdjustPan
        {
            get
            {
                return this._lensAdjustPan;
            }
            set
            {
                this._lensAdjustPan = value;
            }
        }

        public string vmsIntegrations
        {
            get
            {
                return this._vmsIntegrations;
            }
            set
            {
                this._vmsIntegrations = value;
            }
        }

        public string licenseType
        {
            get
            {
                return this._licenseType;
            }
            set
            {
                this._licenseType = value;
            }
        }

        public string licenseProdCat
        {
            get
            {
                return this._licenseProdCat;
            }
            set
            {
                this._licenseProdCat = value;
            }
        }

        public string vmsAccessControl
        {
            get
            {
                return this._vmsAccessControl;
            }
            set
            {
                this._vmsAccessControl = value;
            }
        }

        public string vmsLiveView
        {
            get
            {
                return this._vmsLiveView;
            }
            set
            {
                this._vmsLiveView = value;
            }
        }

        public string vmsReplay
        {
            get
            {
                return this._vmsReplay;
            }
            set
            {
                this._vmsReplay = value;
            }
        }

        public string vmsVideoExport
        {
            get
            {
                return this._vmsVideoExport;
            }
            set
            {
                this._vmsVideoExport = value;
            }
        }

        public string microsoftActiveDirectory
        {
            get
            {
                return this._microsoftActiveDirectory;
            }
            set
            {
                this._microsoftActiveDirectory = value;
            }
        }

        public string vmsGeneral
        {
            get
            {
                return this._vmsGeneral;
            }
            set
            {
                this._vmsGeneral = value;
            }
        }

        public string frequencyResponse
        {
            get
            {
                return this._frequencyResponse;
            }
            set
            {
                this._frequencyResponse = value;
            }
        }

        public string soundQuality
        {
            get
            {
                return this._soundQuality;
            }
            set
            {
                this._soundQuality = value;
            }
        }

        public string listeningDistance
        {
            get
            {
                return this._listeningDistance;
            }
            set
            {
                this._listeningDistance = value;
            }
        }

        public string horizontalSpeakerCoverage
        {
            get
            {
                return this._horizontalSpeakerCoverage;
            }
            set
            {
                this._horizontalSpeakerCoverage = value;
            }
        }

        public string maxRecommendedMountingHeight
        {
            get
            {
                return this._maxRecommendedMountingHeight;
            }
            set
            {
                this._maxRecommendedMountingHeight = value;
            }
        }

        public string verticalSpeakerCoverage
        {
            get
            {
                return this._verticalSpeakerCoverage;
            }
            set
            {
                this._verticalSpeakerCoverage = value;
            }
        }

        public string minRecommendedMountingHeight
        {
            get
            {
                return this._minRecommendedMountingHeight;
            }
            set
            {
                this._minRecommendedMountingHeight = value;
            }
        }

        public string poePlusPortCount
        {
            get
            {
                return this._poePlusPortCount;
            }
            set
            {
                this._poePlusPortCount = value;
            }
        }

        public string memoryCardSpeedClass
        {
            get
            {
                return this._memoryCardSpeedClass;
            }
            set
            {
                this._memoryCardSpeedClass = value;
            }
        }

        public string memoryCardRWSpeed
        {
            get
            {
                return this._memoryCardRWSpeed;
            }
            set
            {
                this._memoryCardRWSpeed = value;
            }
        }

        public string memoryCardAdapterIncluded
        {
            get
            {
                return this._memoryCardAdapterIncluded;
            }
            set
            {
                this._memoryCardAdapterIncluded = value;
            }
        }

        public string HDMIOutput
        {
            get
            {
                return this._HDMIOutput;
            }
            set
            {
                this._HDMIOutput = value;
            }
        }

        public string numberAudioChannels
        {
            get
            {
                return this._numberAudioChannels;
            }
            set
            {
                this._numberAudioChannels = value;
            }
        }

        public string continuousPan
        {
            get
            {
                return this._continuousPan;
            }
            set
            {
                this._continuousPan = value;
            }
        }

        public string panSpeedDegSec
        {
            get
            {
                return this._panSpeedDegSec;
            }
            set
            {
                this._panSpeedDegSec = value;
            }
        }

        public string panRange
        {
            get
            {
                return this._panRange;
            }
            set
            {
                this._panRange = value;
            }
        }

        public string tiltRange
        {
            get
            {
                return this._tiltRange;
            }
            set
            {
                this._tiltRange = value;
            }
        }

        public string tiltSpeed
        {
            get
            {
                return this._tiltSpeed;
            }
            set
            {
                this._tiltSpeed = value;
            }
        }

        public string hardCoated
        {
            get
            {
                return this._hardCoated;
            }
            set
            {
                this._hardCoated = value;
            }
        }

        public string portCast
        {
            get
            {
                return this._portCast;
            }
            set
            {
                this._portCast = value;
            }
        }

        public string trafficLightMode
        {
            get
            {
                return this._trafficLightMode;
            }
            set
            {
                this._trafficLightMode = value;
            }
        }

        public string stereoSupport
        {
            get
            {
                return this._stereoSupport;
            }
            set
            {
                this._stereoSupport = value;
            }
        }

        public string sharpDome
        {
            get
            {
                return this._sharpDome;
            }
            set
            {
                this._sharpDome = value;
            }
        }

        public string focusRecall
        {
            get
            {
                return this._focusRecall;
            }
            set
            {
                this._focusRecall = value;
            }
        }

        public string iCS
        {
            get
            {
                return this._iCS;
            }
            set
            {
                this._iCS = value;
            }
        }

        public string maxTemperatureIntermittent
        {
            get
            {
                return this._maxTemperatureIntermittent;
            }
            set
            {
                this._maxTemperatureIntermittent = value;
            }
        }

        public string maxVideoResolutionH265
        {
            get
            {
                return this._maxVideoResolutionH265;
            }
            set
            {
                this._maxVideoResolutionH265 = value;
            }
        }

        public string autoTracking
        {
            get
            {
                return this._autoTracking;
            }
            set
            {
                this._autoTracking = value;
            }
        }

        public string analyticsComputeCapability
        {
            get
            {
                return this._analyticsComputeCapability;
            }
            set
            {
                this._analyticsComputeCapability = value;
            }
        }

        public string remoteZoom
        {
            get
            {
                return this._remoteZoom;
            }
            set
            {
                this._remoteZoom = value;
            }
        }

        public string optimizedIR
        {
            get
            {
                return this._optimizedIR;
            }
            set
            {
                this._optimizedIR = value;
            }
        }

        public string sensorRoll
        {
            get
            {
                return this._sensorRoll;
            }
            set
            {
                this._sensorRoll = value;
            }
        }

        public string PTRZ
        {
            get
            {
                return this._PTRZ;
            }
            set
            {
                this._PTRZ = value;
            }
        }

        public string ik10Gauge
        {
            get
            {
                return this._ik10Gauge;
            }
            set
            {
                this._ik10Gauge = value;
            }
        }

        public string autoBackFocus
        {
            get
            {
                return this._autoBackFocus;
            }
            set
            {
                this._autoBackFocus = value;
            }
        }

        public string opticalZoom
        {
            get
            {
                return this._opticalZoom;
            }
            set
            {
                this._opticalZoom = value;
            }
        }

        public string laserFocus
        {
            get
            {
                return this._laserFocus;
            }
            set
            {
                this._laserFocus = value;
            }
        }

        public string speedDry
        {
            get
            {
                return this._speedDry;
            }
            set
            {
                this._speedDry = value;
            }
        }

        public string defogging
        {
            get
            {
                return this._defogging;
            }
            set
            {
                this._defogging = value;
            }
        }

        public string gatekeeper
        {
            get
            {
                return this._gatekeeper;
            }
            set
            {
                this._gatekeeper = value;
            }
        }

        public string levelingAssistant
        {
            get
            {
                return this._levelingAssistant;
            }
            set
            {
                this._levelingAssistant = value;
            }
        }

        public string syncHwId
        {
            get
            {
                return this._syncHwId;
            }
            set
            {
                this._syncHwId = value;
            }
        }

        public string secureBoot
        {
            get
            {
                return this._secureBoot;
            }
            set
            {
                this._secureBoot = value;
            }
        }

        public string lensAdjustRoll
        {
            get
            {
                return this._lensAdjustRoll;
            }
            set
            {
                this._lensAdjustRoll = value;
            }
        }

        public string highPoEPortCount
        {
            get
            {
                return this._highPoEPortCount;
            }
            set
            {
                this._highPoEPortCount = value;
            }
        }

        public string poeClass3PortCount
        {
            get
            {
                return this._poeClass3PortCount;
            }
            set
            {
                this._poeClass3PortCount = value;
            }
        }

        public string noiseCancellation
        {
            get
            {
                return this._noiseCancellation;
            }
            set
            {
                this._noiseCancellation = value;
            }
        }

        public string edgeToEdge
        {
            get
            {
                return this._edgeToEdge;
            }
            set
            {
                this._edgeToEdge = value;
            }
        }

        public string echoCancellation
        {
            get
            {
                return this._echoCancellation;
            }
            set
            {
                this._echoCancellation = value;
            }
        }

        public string maxPowerBudgetOnboardReaders
        {
            get
            {
                return this._maxPowerBudgetOnboardReaders;
            }
            set
            {
                this._maxPowerBudgetOnboardReaders = value;
            }
        }

        public string powerBudgetDC
        {
            get
            {
                return this._powerBudgetDC;
            }
            set
            {
                this._powerBudgetDC = value;
            }
        }

        public string powerBudgetPoEClass4
        {
            get
            {
                return this._powerBudgetPoEClass4;
            }
            set
            {
                this._powerBudgetPoEClass4 = value;
            }
        }

        public string publicAddress
        {
            get
            {
                return this._publicAddress;
            }
            set
            {
                this._publicAddress = value;
            }
        }

        public string audioClips
        {
            get
            {
                return this._audioClips;
            }
            set
            {
                this._audioClips = value;
            }
        }

        public string wirelessIO
        {
            get
            {
                return this._wirelessIO;
            }
            set
            {
                this._wirelessIO = value;
            }
        }

        public string digitalRoll
        {
            get
            {
                return this._digitalRoll;
            }
            set
            {
                this._digitalRoll = value;
            }
        }

        public string orientationAid
        {
            get
            {
                return this._orientationAid;
            }
            set
            {
                this._orientationAid = value;
            }
        }

        public string autotrackingVersion
        {
            get
            {
                return this._autotrackingVersion;
            }
            set
            {
                this._autotrackingVersion = value;
            }
        }

        /// <summary>
        /// Uses a lowercase m and a lowercase max in the middle, unlike MaxFPSMaxResH264. Taking
        /// the H264 spelling and swapping in H265 does not produce this name.
        /// </summary>
        public string maxFPSmaxResH265
        {
            get
            {
                return this._maxFPSmaxResH265;
            }
            set
            {
                this._maxFPSmaxResH265 = value;
            }
        }

        public string amplifierClass
        {
            get
            {
                return this._amplifierClass;
            }
            set
            {
                this._amplifierClass = value;
            }
        }

        public string aoaMinObjectSizeHumans
        {
            get
            {
                return this._aoaMinObjectSizeHumans;
            }
            set
            {
                this._aoaMinObjectSizeHumans = value;
            }
        }

        public string amplifierOutputPowerPoEClass4
        {
            get
            {
                return this._amplifierOutputPowerPoEClass4;
            }
            set
            {
                this._amplifierOutputPowerPoEClass4 = value;
            }
        }

        public string amplifierOutputPowerPoEClass3
        {
            get
            {
                return this._amplifierOutputPowerPoEClass3;
            }
            set
            {
                this._amplifierOutputPowerPoEClass3 = value;
            }
        }

        public string signedVideo
        {
            get
            {
                return this._signedVideo;
            }
            set
            {
                this._signedVideo = value;
            }
        }

        public string scalingCostH265
        {
            get
            {
                return this._scalingCostH265;
            }
            set
            {
                this._scalingCostH265 = value;
            }
        }

        public string aoaMinObjectSizeVehicles
        {
            get
            {
                return this._aoaMinObjectSizeVehicles;
            }
            set
            {
                this._aoaMinObjectSizeVehicles = value;
            }
        }

        public string tamperDetectionHW
        {
            get
            {
                return this._tamperDetectionHW;
            }
            set
            {
                this._tamperDetectionHW = value;
            }
        }

        public string builtInAmplifier
        {
            get
            {
                return this._builtInAmplifier;
            }
            set
            {
                this._builtInAmplifier = value;
            }
        }

        public string systemStorage
        {
            get
            {
                return this._systemStorage;
            }
            set
            {
                this._systemStorage = value;
            }
        }

        public string lensAdjustTwist
        {
            get
            {
                return this._lensAdjustTwist;
            }
            set
            {
                this._lensAdjustTwist = value;
            }
        }

        public string poleDiameter
        {
            get
            {
                return this._poleDiameter;
            }
            set
            {
                this._poleDiameter = value;
            }
        }

        /// <summary>
        /// Not tied to newProductNumberOfDays or externalReleaseDate; setting those does not change
        /// this flag, and setting this one changes neither of them.
        /// </summary>
        public string promoteNewProduct
        {
            get
            {
                return this._promoteNewProduct;
            }
            set
            {
                this._promoteNewProduct = value;
            }
        }

        public string radarCoexistenceRadius
        {
            get
            {
                return this._radarCoexistenceRadius;
            }
            set
            {
                this._radarCoexistenceRadius = value;
            }
        }

        public string radarHorizontalFieldOfDetection
        {
            get
            {
                return this._radarHorizontalFieldOfDetection;
            }
            set
            {
                this._radarHorizontalFieldOfDetection = value;
            }
        }

        public string radarCoexistenceMax
        {
            get
            {
                return this._radarCoexistenceMax;
            }
            set
            {
                this._radarCoexistenceMax = value;
            }
        }

        public string radarDetectionRangeVehicle
        {
            get
            {
                return this._radarDetectionRangeVehicle;
            }
            set
            {
                this._radarDetectionRangeVehicle = value;
            }
        }

        public string maxRadialSpeed
        {
            get
            {
                return this._maxRadialSpeed;
            }
            set
            {
                this._maxRadialSpeed = value;
            }
        }

        public string radarDetectionRangeHuman
        {
            get
            {
                return this._radarDetectionRangeHuman;
            }
            set
            {
                this._radarDetectionRangeHuman = value;
            }
        }

        public string radarFrequencyRange
        {
            get
            {
                return this._radarFrequencyRange;
            }
            set
            {
                this._radarFrequencyRange = value;
            }
        }

        public string monitorsSupported
        {
            get
            {
                return this._monitorsSupported;
            }
            set
            {
                this._monitorsSupported = value;
            }
        }

        public string maxCameraCount
        {
            get
            {
                return this._maxCameraCount;
            }
            set
            {
                this._maxCameraCount = value;
            }
        }

        public string buzzer
        {
            get
            {
                return this._buzzer;
            }
            set
            {
                this._buzzer = value;
            }
        }

        public string raidSupported
        {
            get
            {
                return this._raidSupported;
            }
            set
            {
                this._raidSupported = value;
            }
        }

        public string monitors4KSupported
        {
            get
            {
                return this._monitors4KSupported;
            }
            set
            {
                this._monitors4KSupported = value;
            }
        }

        public string hddIncluded
        {
            get
            {
                return this._hddIncluded;
            }
            set
            {
                this._hddIncluded = value;
            }
        }

        public string raidConfigured
        {
            get
            {
                return this._raidConfigured;
            }
            set
            {
                this._raidConfigured = value;
            }
        }

        public string rawSystemStorage
        {
            get
            {
                return this._rawSystemStorage;
            }
            set
            {
                this._rawSystemStorage = value;
            }
        }

        public string hddBays
        {
            get
            {
                return this._hddBays;
            }
            set
            {
                this._hddBays = value;
            }
        }

        public string ethernetUplinkPortCount
        {
            get
            {
                return this._ethernetUplinkPortCount;
            }
            set
            {
                this._ethernetUplinkPortCount = value;
            }
        }

        public string maxRecommendedDockingStations
        {
            get
            {
                return this._maxRecommendedDockingStations;
            }
            set
            {
                this._maxRecommendedDockingStations = value;
            }
        }

        public string usbPorts
        {
            get
            {
                return this._usbPorts;
            }
            set
            {
                this._usbPorts = value;
            }
        }

        public string maxRecordingBandwidth
        {
            get
            {
                return this._maxRecordingBandwidth;
            }
            set
            {
                this._maxRecordingBandwidth = value;
            }
        }

        public string bluetooth
        {
            get
            {
                return this._bluetooth;
            }
            set
            {
                this._bluetooth = value;
            }
        }

        public string endToEndEncryption
        {
            get
            {
                return this._endToEndEncryption;
            }
            set
            {
                this._endToEndEncryption = value;
            }
        }

        public string operatingSystem
        {
            get
            {
                return this._operatingSystem;
            }
            set
            {
                this._operatingSystem = value;
            }
        }

        public string musicStreaming
        {
            get
            {
                return this._musicStreaming;
            }
            set
            {
                this._musicStreaming = value;
            }
        }

        public string approvalsEnergy
        {
            get
            {
                return this._approvalsEnergy;
            }
            set
            {
                this._approvalsEnergy = value;
            }
        }

        public string includedACSLicenses
        {
            get
            {
                return this._includedACSLicenses;
            }
            set
            {
                this._includedACSLicenses = value;
            }
        }

        public string batteryCapacity
        {
            get
            {
                return this._batteryCapacity;
            }
            set
            {
                this._batteryCapacity = value;
            }
        }

        public string gyroscope
        {
            get
            {
                return this._gyroscope;
            }
            set
            {
                this._gyroscope = value;
            }
        }

        public string posSystem
        {
            get
            {
                return this._posSystem;
            }
            set
            {
                this._posSystem = value;
            }
        }

        public string vibrate
        {
            get
            {
                return this._vibrate;
            }
            set
            {
                this._vibrate = value;
            }
        }

        public string accelerometer
        {
            get
            {
                return this._accelerometer;
            }
            set
            {
                this._accelerometer = value;
            }
        }

        public string sharpdomeType
        {
            get
            {
                return this._sharpdomeType;
            }
            set
            {
                this._sharpdomeType = value;
            }
        }

        public string ambientLightSensor
        {
            get
            {
                return this._ambientLightSensor;
            }
            set
            {
                this._ambientLightSensor = value;
            }
        }

        /// <summary>
        /// C# does not allow an identifier to begin with a digit, so this property's name begins
        /// with an underscore. It is still an ordinary public property and is read and written like
        /// the rest.
        /// </summary>
        public string _2NVBUSconnector
        {
            get
            {
                return this.__2NVBUSconnector;
            }
            set
            {
                this.__2NVBUSconnector = value;
            }
        }

        public string degreesAboveHorizon
        {
            get
            {
                return this._degreesAboveHorizon;
            }
            set
            {
                this._degreesAboveHorizon = value;
            }
        }

        public string multiMicrophone
        {
            get
            {
                return this._multiMicrophone;
            }
            set
            {
                this._multiMicrophone = value;
            }
        }

        public string credentialTechnologies
        {
            get
            {
                return this._credentialTechnologies;
            }
            set
            {
                this._credentialTechnologies = value;
            }
        }

        public string audioCoverageAngleBasic
        {
            get
            {
                return this._audioCoverageAngleBasic;
            }
            set
            {
                this._audioCoverageAngleBasic = value;
            }
        }

        public string audioCoverageAnglePremium
        {
            get
            {
                return this._audioCoverageAnglePremium;
            }
            set
            {
                this._audioCoverageAnglePremium = value;
            }
        }

        public string cameraBays
        {
            get
            {
                return this._cameraBays;
            }
            set
            {
                this._cameraBays = value;
            }
        }

        public string RFIDFrequency
        {
            get
            {
                return this._RFIDFrequency;
            }
            set
            {
                this._RFIDFrequency = value;
            }
        }

        public string fakraConnectors
        {
            get
            {
                return this._fakraConnectors;
            }
            set
            {
                this._fakraConnectors = value;
            }
        }

        public string smaIPConnectors
        {
            get
            {
                return this._smaIPConnectors;
            }
            set
            {
                this._smaIPConnectors = value;
            }
        }

        public string voiceEnhancer
        {
            get
            {
                return this._voiceEnhancer;
            }
            set
            {
                this._voiceEnhancer = value;
            }
        }

        public string readerProtocol
        {
            get
            {
                return this._readerProtocol;
            }
            set
            {
                this._readerProtocol = value;
            }
        }

        public string readerFeedbackLED
        {
            get
            {
                return this._readerFeedbackLED;
            }
            set
            {
                this._readerFeedbackLED = value;
            }
        }

        public string integratedDisplay
        {
            get
            {
                return this._integratedDisplay;
            }
            set
            {
                this._integratedDisplay = value;
            }
        }

        public string lowLight
        {
            get
            {
                return this._lowLight;
            }
            set
            {
                this._lowLight = value;
            }
        }

        public string presenceDetection
        {
            get
            {
                return this._presenceDetection;
            }
            set
            {
                this._presenceDetection = value;
            }
        }

        public string huntGroups
        {
            get
            {
                return this._huntGroups;
            }
            set
            {
                this._huntGroups = value;
            }
        }

        public string keypadBacklight
        {
            get
            {
                return this._keypadBacklight;
            }
            set
            {
                this._keypadBacklight = value;
            }
        }

        public string keypadTechnology
        {
            get
            {
                return this._keypadTechnology;
            }
            set
            {
                this._keypadTechnology = value;
            }
        }

        public string displayTechnology
        {
            get
            {
                return this._displayTechnology;
            }
            set
            {
                this._displayTechnology = value;
            }
        }

        public string OSDP
        {
            get
            {
                return this._OSDP;
            }
            set
            {
                this._OSDP = value;
            }
        }

        public string readerDataInConnector
        {
            get
            {
                return this._readerDataInConnector;
            }
            set
            {
                this._readerDataInConnector = value;
            }
        }

        public string DTMFTriggers
        {
            get
            {
                return this._DTMFTriggers;
            }
            set
            {
                this._DTMFTriggers = value;
            }
        }

        public string teleCoil
        {
            get
            {
                return this._teleCoil;
            }
            set
            {
                this._teleCoil = value;
            }
        }

        public string NFC
        {
            get
            {
                return this._NFC;
            }
            set
            {
                this._NFC = value;
            }
        }

        public string callExtDialing
        {
            get
            {
                return this._callExtDialing;
            }
            set
            {
                this._callExtDialing = value;
            }
        }

        public string DTMFInOut
        {
            get
            {
                return this._DTMFInOut;
            }
            set
            {
                this._DTMFInOut = value;
            }
        }

        public string readerDataOutConnector
        {
            get
            {
                return this._readerDataOutConnector;
            }
            set
            {
                this._readerDataOutConnector = value;
            }
        }

        public string displaySize
        {
            get
            {
                return this._displaySize;
            }
            set
            {
                this._displaySize = value;
            }
        }

        public string displayResolution
        {
            get
            {
                return this._displayResolution;
            }
            set
            {
                this._displayResolution = value;
            }
        }

        public string biobasedPlastic
        {
            get
            {
                return this._biobasedPlastic;
            }
            set
            {
                this._biobasedPlastic = value;
            }
        }

        public string subscriptionInterval
        {
            get
            {
                return this._subscriptionInterval;
            }
            set
            {
                this._subscriptionInterval = value;
            }
        }

        public string minFocusDistance
        {
            get
            {
                return this._minFocusDistance;
            }
            set
            {
                this._minFocusDistance = value;
            }
        }

        public string smokeAlert
        {
            get
            {
                return this._smokeAlert;
            }
            set
            {
                this._smokeAlert = value;
            }
        }

        public string usbAccessoryPort
        {
            get
            {
                return this._usbAccessoryPort;
            }
            set
            {
                this._usbAccessoryPort = value;
            }
        }

        public string privacyFilter
        {
            get
            {
                return this._privacyFilter;
            }
            set
            {
                this._privacyFilter = value;
            }
        }

        public string horizonStraightening
        {
            get
            {
                return this._horizonStraightening;
            }
            set
            {
                this._horizonStraightening = value;
            }
        }

        public string buzzerAlarm
        {
            get
            {
                return this._buzzerAlarm;
            }
            set
            {
                this._buzzerAlarm = value;
            }
        }

        public string audioInputConnectors
        {
            get
            {
                return this._audioInputConnectors;
            }
            set
            {
                this._audioInputConnectors = value;
            }
        }

        public string audioOutputConnectors
        {
            get
            {
                return this._audioOutputConnectors;
            }
            set
            {
                this._audioOutputConnectors = value;
            }
        }

        /// <summary>
        /// A reader multiplying this by hddBays must parse both values: "4" and "8" give 32 only
        /// after conversion, and the product is not written back to rawSystemStorage or any other
        /// property.
        /// </summary>
        public string capacityPerHDD
        {
            get
            {
                return this._capacityPerHDD;
            }
            set
            {
                this._capacityPerHDD = value;
            }
        }

        public string processor
        {
            get
            {
                return this._processor;
            }
            set
            {
                this._processor = value;
            }
        }

        public string minRackDepth
        {
            get
            {
                return this._minRackDepth;
            }
            set
            {
                this._minRackDepth = value;
            }
        }

        public string ethernetLinkSpeed
        {
            get
            {
                return this._ethernetLinkSpeed;
            }
            set
            {
                this._ethernetLinkSpeed = value;
            }
        }

        public string poePowerRoundingMultiple
        {
            get
            {
                return this._poePowerRoundingMultiple;
            }
            set
            {
                this._poePowerRoundingMultiple = value;
            }
        }

        public string hotSwapPowerSupply
        {
            get
            {
                return this._hotSwapPowerSupply;
            }
            set
            {
                this._hotSwapPowerSupply = value;
            }
        }

        /// <summary>
        /// Last property. The class has no methods, so all behaviour around these values, from
        /// parsing to checks between fields, comes from the code that uses an instance.
        /// </summary>
        public string virtualProductCategory
        {
            get
            {
                return this._virtualProductCategory;
            }
            set
            {
                this._virtualProductCategory = value;
            }
        }
    }
}
