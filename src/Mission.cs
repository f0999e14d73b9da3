/*
 * Holds the game's fixed mission data as two static tables. CoreList stores one CoreMission per
 * mission kind, with its text in seven languages and an "[X]" marker where a count goes.
 * MissionList builds a sequence of MissionListItem entries from it. Each entry points to one
 * CoreList element by its array position and pairs it with a number. Both tables are built once,
 * when the Mission type is first touched, and nothing here changes them afterward.
 */
using UnityEngine;
using System;

//additional structure for core mission Class
[System.Serializable]
public class CoreMission
{
	//core texts of missions which are stored seperately
	public string textEN;
	/// <summary>
	/// Each text field holds one language's version of the same template. A language left out of an
	/// initializer stays null; for example, the entry with missionID 8 sets only textEN, so reading
	/// its other language fields gives null rather than an English fallback.
	/// </summary>
	public string textTR;
	public string textIT;
	public string textPO;
	public string textFR;
	public string textDE;
	public string textES;
	
	/// <summary>
	/// In the table below, missionID always equals the entry's position in CoreList. The first
	/// entry never sets it and gets the int default of 0, which still matches index 0. Adding or
	/// moving entries without keeping this match breaks any code that treats the ID as an index.
	/// </summary>
	public int missionID;
	/// <summary>
	/// Entries that don't set this keep the int default of 0; in CoreList it is only ever 0 or 1.
	/// </summary>
	public int hasTemp;
}
/// <summary>
/// Only static tables carry data here, so an instance of Mission holds no state of its own.
/// </summary>
public class Mission  {

	/// <summary>
	/// The empty constructor adds nothing; all the data lives in the static fields, which exist
	/// without any instance.
	/// </summary>
	public Mission()
	{
	}
	
	/// <summary>
	/// Readonly only fixes which array the field refers to. Slots in the array can still be
	/// reassigned, and every CoreMission field is public and writable, so a change made through any
	/// reference is seen by all code that reads the table.
	/// </summary>
	public static readonly CoreMission[] CoreList = new CoreMission[]
	{	    
		new CoreMission()
		{
			// The "[X]" marker in each language sits where the count belongs. Word order differs
			// by language: Turkish and German put it before the noun or day, as in "[X]. GÜNE
			// ULAŞ", so code filling it in must replace the marker rather than add the number at a
			// fixed place.
			textEN="EAT [X] MUSHROOMS ON REAL WORLD",
			textTR="GERÇEK DÜNYADA [X] MANTAR TOPLA",
			textIT="MANGIA [X] FUNGHI NEL MONDO REALE",
			textPO="COMA [X] COGUMELOS NO MUNDO REAL",
			textFR="MANGEZ [X] CHAMPIGNONS DANS LE MONDE RÉEL",
			textDE="ISS [X] PILZE IN DER REALEN WELTL",
			textES="COME [X] CHAMPIÑONES EN EL MUNDO REAL",
		},

		new CoreMission()
		{
			missionID=1,
			textEN="COLLECT [X] MUSHROOMS ON DREAM WORLD",
			textTR="TRİP DÜNYASINDA [X] MANTAR TOPLA",
			textIT="RACCOGLI [X] FUNGHI NEL MONDO DEI SOGNI",
			textPO="COLETE [X] COGUMELOS NO MUNDO DOS SONHOS",
			textFR="RAMASSEZ [X] CHAMPIGNONS DANS LE MONDE DE RÊVE",
			textDE="SAMMLE [X] PILZE IN DER TRAUMWELT",
			textES="RECOGE [X] CHAMPIÑONES EN EL MUNDO DE LOS SUEÑOS"
		},
		
		new CoreMission()
		{
			missionID=2,
			textEN="RUN [X] METERS IN DREAM WORLD",
			textTR="TRİP DÜNYASINDA [X] METRE KOŞ",
			textIT="CORRI [X] METRI NEL MONDO DEI SOGNI",
			textPO="CORRA [X] METROS NO MUNDO DOS SONHOS",
			textFR="COUREZ SUR [X] MÈTRES DANS LE MONDE DE RÊVE",
			textDE="RENNE [X] METER IN DER TRAUMWELT",
			textES="CORRE [X] METROS EN EL MUNDO DE LOS SUEÑOS"
		},	

		new CoreMission()
		{
			missionID=3,
			textEN="REACH DAY [X]",
			textTR="[X]. GÜNE ULAŞ",
			textIT="ARRIVA AL GIORNO [X]",
			textPO="CHEGAR NO DIA [X]",
			textFR="ATTEIGNEZ LE JOUR NO [X]",
			textDE="GELANGE BIS ZUM [X]. TAG",
			textES="LLEGA AL DÍA [X]"
		},
		
		new CoreMission()
		{
			missionID=4,
			textEN="KILL [X] GNOMES",
			textTR="[X] TANE CÜCE ÖLDÜR",
			textIT="UCCIDI [X] GNOMI",
			textPO="MATE [X] GNOMOS",
			textFR="TUEZ [X] GNOMES",
			textDE="ELIMINIERE [X] GNOME",
			textES="MATA [X] GNOMOS",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=5,
			textEN="KILL [X] AXE-THROWING GNOMES",
			textTR="[X] TANE BALTA FIRLATAN CÜCE ÖLDÜR",
			textIT="UCCIDI [X] GNOMI CHE LANCIANO ACCETTE",
			textPO="MATE [X] GNOMOS QUE LANÇAM MACHADOS",
			textFR="TUEZ [X] GNOMES LANCEURS DE HACHES",
			textDE="ELIMINIERE [X] BEILWERFENDE GNOME",
			textES="MATA [X] GNOMOS TIRA-HACHAS",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=6,
			textEN="KILL [X] FLYING GNOMES",
			textTR="[X] TANE YARASA ÖLDÜR",
			textIT="UCCIDI [X] GNOMI VOLANTI",
			textPO="MATE [X] GNOMOS VOADORES",
			textFR="TUEZ [X] GNOMES VOLANTS",
			textDE="ELIMINIERE [X] FLIEGENDE GNOME",
			textES="MATA [X] GNOMOS VOLADORES",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=7,
			textEN="KILL [X] YETI'S",
			textTR="[X] TANE YARMA ÖLDÜR",
			textIT="UCCIDI [X] YETI",
			textPO="MATE [X] IETIS",
			textFR="TUEZ [X] YÉTIS",
			textDE="ELIMINIERE [X] YETIS",
			textES="MATA [X] YETIS",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=8,
			textEN="Co-operate with Mr. A"
		},
		
		new CoreMission()
		{
			missionID=9,
			textEN="PLAY BETWEEN THE HOURS [X]",
			textTR="OYUNU [X] SAATLERİ ARASINDA OYNA",
			textIT="GIOCA TRA LE ORE [X]",
			textPO="JOGUE ENTRE AS HORAS [X]",
			textFR="JOUEZ ENTRE [X]",
			textDE="SPIELE ZWISCHEN DEN STUNDEN [X]",
			textES="JUEGA ENTRE LAS HORAS [X]"
		},

		new CoreMission()
		{
			missionID=10,
			textEN="DRINK [X] CUPS OF COFFEE",
			textTR="[X] FİNCAN KAHVE İÇ",
			textIT="BEVI [X] TAZZE DI CAFFÈ",
			textPO="BEBA [X] COPOS DE CAFÉ",
			textFR="BUVEZ [X] TASSES DE CAFÉ",
			textDE="TRINKE [X] TASSEN KAFFEE",
			textES="BEBE [X] TAZAS DE CAFÉ",
			hasTemp=1
		},

		new CoreMission()
		{
			missionID=11,
			textEN="UNLOCK A HIDDEN CHEST ",
			textTR="BİR KASAYI AÇ",
			textIT="SBLOCCA UNO SCRIGNO NASCOSTO",
			textPO="DESTRAVE A ARCA ESCONDIDA",
			textFR="DÉVERROUILLEZ UN COFFRE CACHÉ",
			textDE="SCHALTE EINE VERBORGENE TRUHE FREI",
			textES="DESBLOQUEA UN COFRE OCULTO",
		},
		
		new CoreMission()
		{
			missionID=12,
			textEN="FIND [X] HIDDEN CHESTS",
			textTR="[X] TANE KASA BUL",
			textIT="TROVA [X] SCRIGNI NASCOSTI",
			textPO="ACHE [X] ARCAS ESCONDIDAS",
			textFR="TROUVEZ [X] COFFRES CACHÉS",
			textDE="FINDE [X] VERBORGENE TRUHEN",
			textES="ENCUENTRA [X] COFRES OCULTOS",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=13,
			textEN="USE [X] VITAMIN",
			textTR="[X] VİTAMİN KULLAN",
			textIT="USA [X] VITAMINA",
			textPO="USE [X] VITAMINA",
			textFR="UTILISEZ [X] VITAMINE",
			textDE="VERWENDE [X] VITAMIN",
			textES="USA [X] VITAMINA",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=14,
			textEN="GET KILLED BY AN ACNE [X] TIMES",
			textTR="TRİP DÜNYASINDA [X] KERE SIVILCEYE ÖL",
			textIT="FATTI UCCIDERE [X] VOLTE DA UN ACNE",
			textPO="SEJA MORTO POR UMA ACNE [X] VEZES",
			textFR="FAITES VOUS TUER [X] FOIS PAR UN BOUTON D'ACNÉ",
			textDE="VERLIERE [X]-MAL EIN LEBEN DURCH EINE AKNE",
			textES="DEJA QUE TE MATE UN ACNÉ [X] VECES",
			hasTemp=1
		},

		new CoreMission()
		{
			missionID=15,
			textEN="GET KILLED BY A BEHOLDER [X] TIMES",
			textTR="TRİP DÜNYASINDA [X] KERE GÖZ'E ÖL",
			textIT="FATTI UCCIDERE [X] VOLTE DA UN OSSERVATORE",
			textPO="SEJA MORTO POR UM OBSERVADOR [X] VEZES",
			textFR="FAITES VOUS TUER [X] FOIS PAR UN SPECTATEUR",
			textDE="VERLIERE [X]-MAL EIN LEBEN DURCH EINEN BETRACHTER",
			textES="DEJA QUE TE MATE UN ESPECTADOR [X] VECES",
			hasTemp=1
		},

		new CoreMission()
		{
			missionID=16,
			textEN="BREAK [X] ICE BLOCKS",
			textTR="[X] BUZ PARÇASI KIR",
			textIT="ROMPI [X] BLOCCHI DI GHIACCIO",
			textPO="QUEBRE [X] BLOCOS DE GELO",
			textFR="BRISEZ [X] BLOCS DE GLACE",
			textDE="BRECHE [X] EISBLÖCKE",
			textES="ROMPE [X] BLOQUES DE HIELO",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=17,
			textEN="FIND [X] SNOWMAN",
			textTR="[X] KARDAN ADAM BUL",
			textIT="TROVA [X] PUPAZZO DI NEVE",
			textPO="ACHE [X] BONECOS DE NEVE",
			textFR="TROUVEZ [X] BONSHOMMES DE NEIGE",
			textDE="FINDE [X] SCHNEEMÄNNER",
			textES="ENCUENTRA [X] MUÑECOS DE NIEVE",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=18,
			textEN="RUN [X] METERS WITHOUT COLLECTING ANY MUSHROOMS ON TRIP",
			textTR="HİÇ MANTAR TOPLAMADAN [X] METRE KOŞ",
			textIT="CORRI PER [X] METRI SENZA RACCOGLIERE FUNGHI NEL MONDO DEI SOGNI",
			textPO="CORRA [X] METROS SEM COLETAR NENHUM COGUMELO NO MUNDO DOS SONHOS",
			textFR="COUREZ SUR [X] MÈTRES SANS RAMASSER AUCUN CHAMPIGNON DANS LE MONDE DE RÊVE",
			textDE="RENNE [X] METER OHNE AUCH NUR EINEN PILZ IN DER TRAUMWELT ZU SAMMELN",
			textES="CORRE [X] METROS SIN RECOGER NINGÚN CHAMPIÑÓN EN EL MUNDO DE LOS SUEÑO"
		},
		
		new CoreMission()
		{
			missionID=19,
			textEN="GET HURT BY AN AXE [X] TIMES",
			textTR="BİR BALTA TARAFINDAN [X] KEZ YARALAN",
			textIT="FATTI FERIRE [X] VOLTE DA UN'ACCETTA",
			textPO="SEJA FERIDO POR UM MACHADO [X] VEZES",
			textFR="FAITES VOUS BLESSER [X] FOIS PAR UNE HACHE",
			textDE="ZIEHE DIR [X]-MAL EINE VERLETZUNG DURCH EIN BEIL ZU",
			textES="DEJA QUE TE GOLPEE UN HACHA [X] VECES",
			hasTemp=1
		},

		new CoreMission()
		{
			missionID=20,
			textEN="GET CAUGHT TO YOUR BOSS [X] TIMES",
			textTR="[X] KEZ PATRONUNA YAKALAN",
			textIT="FATTI PRENDERE [X] VOLTE DAL TUO CAPO",
			textPO="SEJA PEGO POR SEU CHEFE [X] VEZES",
			textFR="FAITES VOUS ATTRAPER [X] FOIS PAR VOTRE CHEF",
			textDE="LASS DICH [X]-MAL VON DEINEM CHEF ERWISCHEN",
			textES="DÉJATE ATRAPAR POR TU JEFE [X] VECES",
			hasTemp=1
		},
		
		new CoreMission()
		{
			missionID=21,
			textEN="KILL A GNOME AND THROW ITS CORPSE DOWN THE CLIFF [X] TIMES",
			textTR="DÜŞMANI ÖLDÜRÜP CESEDİNİ [X] KEZ UÇURUMDAN AŞAĞI AT",
			textIT="UCCIDI UNO GNOMO E GETTA [X] VOLTE IL SUO CADAVERE DAL DIRUPO",
			textPO="MATE UM GNOMO E JOGUE SEU CORPO NO PENHASCO [X] VEZES",
			textFR="TUEZ UN GNOME ET JETEZ SON CADAVRE DU HAUT D'UNE FALAISE [X] FOIS",
			textDE="ELIMINIERE [X]-MAL EINEN GNOM UND WIRF SEINE LEICHE DIE KLIPPEN HINUNTER",
			textES="MATA A UN GNOMO Y TIRA SU CUERPO POR EL BARRANCO [X] VECES",
			hasTemp=1
		}
	};
	
	/// <summary>
	/// Static field initializers run in the order they appear, so CoreList is already filled when
	/// this array is built. If this field were moved above CoreList, CoreList would still be null
	/// here. Every CoreList[...] lookup would then throw during type initialization, and the
	/// Mission type would become unusable. Items hold references to CoreMission objects, not
	/// copies, so several items can share one object. CoreList[0], for example, is used with the
	/// numbers 5, 10, 20 and 30, and CoreList[2] with 75, 100, 150 and 200.
	/// </summary>
	public static readonly MissionListItem[] MissionList = new MissionListItem[]
	{
		new MissionListItem()
		{
			// Each lookup is a hard-coded position in CoreList, so inserting or reordering
			// CoreList entries silently changes which mission every item points to. An index past
			// the last entry, 21, would throw IndexOutOfRangeException while the type initializes.
			// A worked pair is CoreList[2] with number 75, which gives the template "RUN [X]
			// METERS IN DREAM WORLD" together with the value 75.
			mission=CoreList[0],
			number=5
		},
		
		new MissionListItem()
		{
			mission=CoreList[2],
			number=75
		},
		
		new MissionListItem()
		{
			mission=CoreList[4],
			number=1
		},
		new MissionListItem()
		{
			mission=CoreList[4],
			number=2
		},
		
		new MissionListItem()
		{
		mission=CoreList[1],
			number=15
		},

		new MissionListItem()
		{
			mission=CoreList[0],
			number=10
		},

		new MissionListItem()
		{
			mission=CoreList[21],
			number=2
		},

		new MissionListItem()
		{
			mission=CoreList[10],
			number=1
		},
		
		new MissionListItem()
		{
			mission=CoreList[2],
			number=100
		},

		new MissionListItem()
		{
			mission=CoreList[3],
			number=4
		},

		new MissionListItem()
		{
			mission=CoreList[1],
			number=30
		},
		
		new MissionListItem()
		{
			mission=CoreList[15],
			number=2
		},
		new MissionListItem()
		{
			mission=CoreList[19],
			number=3
		},
		
		new MissionListItem()
		{
			mission=CoreList[11],
			number=1
		},
		
		new MissionListItem()
		{
			mission=CoreList[18],
			number=40
		},
		new MissionListItem()
		{
			mission=CoreList[13],
			number=2
		},
		
		new MissionListItem()
		{
			mission=CoreList[5],
			number=2
		},
		
		new MissionListItem()
		{
		mission=CoreList[0],
			number=20
		},

		new MissionListItem()
		{
			mission=CoreList[14],
			number=2
		},

		new MissionListItem()
		{
			mission=CoreList[21],
			number=4
		},

		new MissionListItem()
		{
			mission=CoreList[2],
			number=150
		},
		new MissionListItem()
		{
			mission=CoreList[7],
			number=2
		},
		new MissionListItem()
		{
			mission=CoreList[20],
			number=1
		},
		
		new MissionListItem()
		{
			mission=CoreList[18],
			number=50
		},

		new MissionListItem()
		{
			mission=CoreList[1],
			number=50
		},
		
		new MissionListItem()
		{
			mission=CoreList[17],
			number=2
		},

		new MissionListItem()
		{
			mission=CoreList[12],
			number=3
		},
		
		new MissionListItem()
		{
			mission=CoreList[9],
			number=17
		},
		
		new MissionListItem()
		{
			mission=CoreList[6],
			number=3
		},

		new MissionListItem()
		{
			mission=CoreList[16],
			number=2
		},
		
		new MissionListItem()
		{
			mission=CoreList[2],
			number=200
		},
		
		new MissionListItem()
		{
			mission=CoreList[0],
			number=30
		},
		
		new MissionListItem()
		{
			mission=CoreList[7],
			number=4
		},
	};
}
