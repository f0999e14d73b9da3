/*
 * Keeps a single persistent game manager that holds player progress, shop flags, the localized UI
 * text and a rotating set of three missions, all backed by PlayerPrefs. On Awake the object
 * survives scene loads and LoadPlayerPreferences seeds any missing keys, picks a language,
 * restores or generates the missions, saves them and starts Play Games sign-in. Most int
 * properties write through to PlayerPrefs on every set, so callers only assign them.
 * GetNextMission walks Mission.MissionList in a loop, skipping missions already in a slot and
 * raising levelCycle on each wrap, which scales later targets. CompleteMission marks a slot done
 * and tells the UI, and GetNewForCompleted then fills that slot again.
 */
using UnityEngine;
using System.Collections;

public sealed class GameManager : MonoBehaviour
{
	/// <summary>
	/// Member positions line up with the language tables. For example StartButton is 1 and
	/// langEN[1] is the start-button text, and CreditsButton is 2 and langEN[2] is the credits
	/// text. Reordering members or table entries would break that pairing.
	/// </summary>
	public enum Labels {
		none,
		StartButton,
		CreditsButton,
		ShopButton,
		StatisticsButton,
		StatisticsLabel,
		maxDayLabel,
		maxDistLabel,
		maxMushLabel,
		missionsLabel,
		retryButton,
		done,
		dayNumber,
		level,
		yourTrip,
		collected,
		levelUp,
		nextDay,
		toolsButton,
		costumesButton,
		getMushrooms,
		freeMushrooms,
		buyButton,
		equipButton,
		unequipButton,
		owned,
		pill,
		pillDesc,
		aura,
		auraDesc,
		magnet,
		magnetDesc,
		key,
		keyDesc,
		holyTrip,
		holyTripDesc,
		coffee,
		coffeeDesc,
		punk,
		punkDesc,
		horse,
		horseDesc,
		hipster,
		hipsterDesc,
		dart,
		dartDesc,
		girl,
		girlDesc,
		tutArrow,
		tutJump,
		tutStress,
		tutBar,
		tutDoubleJump,
		tutJumpOnHead,
		tutKey,
		tutTRIP1,
		tutTRIP2,
		tutTRIP3,
		tutTRIP4,
		tutTRIP5,
		selectLang,
		back,
		contin,
		popup,
		pack1,
		pack1Desc,
		pack2,
		pack2Desc,
		pack3,
		pack3Desc,
		pack4,
		pack4Desc,
		rate,
		rateDesc,
		facebook,
		facebookDesc,
		twitter,
		twitterDesc,
		holyPlatform,
		holyPlatformDesc,
		mushroom,
		pack5,
		dayBonus,
		zombieFukko,
		zombieDesc,
		redCapFukko,
		redCapDesc,
		mainMenu,
		skip,
		skipDesc,
		removeAds,
		reset
	}

	/// <summary>
	/// Overwritten in Start by GetComponent, so a GoogleAnalyticsV3 must sit on the same
	/// GameObject. CompleteMission logs its events through this reference.
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Points at one of the per-language tables. SetLanguage chooses it. For a stored code outside
	/// the seven it handles, this keeps whatever it held before.
	/// </summary>
	[HideInInspector]
	public string[] lang;

	/// <summary>
	/// Starts false and becomes true only inside the product-data callback in billingSupported.
	/// </summary>
	[HideInInspector]
	public bool IAPReady;

	/// <summary>
	/// Passed as both id lists to IAP.requestProductData once billing is reported as supported.
	/// </summary>
	[HideInInspector]
	public string[] IAPids = new string[]{"ms_starter_pack","ms_super_pack","ms_mega_pack","ms_ultra_pack","ms_holy_pack"};

	/// <summary>
	/// Handed to IAP.init in Start, which runs before any purchase request.
	/// </summary>
	string androidDeveloperKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	string pubId ="YOUR_PUBLISHER_ID";

	/// <summary>
	/// Entries are read by position, so every table must keep the same order and length pattern as
	/// this one. The "[X]" token is the same marker that PutTheNumber and PutTheHour replace in
	/// mission texts.
	/// </summary>
	private string[] langEN = new string[]{"","START BOOMIN'!","CREDITS","SHOP","STATISTICS","STATISTICS","LONGEST STREAK","BEST RUN IN DREAM WORLD","MAXIMUM MUSHROOM COLLECTED IN DREAM WORLD","MISSIONS","RETRY","DONE!","DAY [X]","LEVEL","YOUR DISTANCE:","COLLECTED:","LEVEL UP!","NEXT DAY","TOOLS","COSTUMES","GET MUSHROOMS","FREE MUSHROOMS","BUY","EQUIP","UNEQUIP","OWNED","VITAMIN","INSTANT DREAMIN'","DREAM AURA","SINGLE PROTECTION IN DREAM WORLD","MAGNET","MUSHROOM MAGNET!","KEY","UNLOCKS A VAULT","HOLY DREAM","X2 MUSHROOMS IN DREAM WORLD","COFFEE","FREEZES THE MUSHROOM BAR \nFOR 30 SECONDS","PUNK FUKKO","I AM ALIVE!","MR. HORSE","YEAH, HORSEPOWER!","HIPSTER FUKKO","TOO COOL FOR THIS WORLD","DART FUKKO","DART SIDE I SENSE IN YOU","VALERIYA","TOO CUTE FOR THIS WORLD",
		"TAP ARROWS TO MOVE","TAP BUTTON TO JUMP", "YOU ARE STRESSED. \n EAT MUSHROOMS TO RELAX \n & FILL THE BAR", "THE MUSHROOM BAR DRAINS OFF\n IN TIME. DRINK COFFEE \nTO FREEZE BAR","TAP TWICE TO DOUBLE JUMP","JUMP ON HIS HEAD \n AND KNOCK HIM DOWN", "USE KEY TO OPEN VAULTS","WHEN MUSHROOM BAR IS FULL,\n YOU ENTER THE DREAM WORLD","TAP ANYWHERE TO JUMP,\n TAP & HOLD TO FLOAT","JUMP OVER OBSTACLES &\n DONT GET CAUGHT BY YOUR BOSS","COMPLETE MISSIONS,\n LEVEL UP AND\n GET YOUR MUSHROOM BONUS", "VISIT SHOP FOR MORE",
		"SELECT LANGUAGE","BACK","CONTINUE", "NOT ENOUGH MUSHROOMS.","STARTER PACK","5000 MUSHROOMS!","SUPER PACK","12.500 MUSHROOMS","MEGA PACK","30.000 MUSHROOMS","ULTRA PACK","100.000 MUSHROOMS","RATE US","RATE OUR GAME\n WIN FREE MUSHROOMS","LIKE US","LIKE OUR FACEBOOK PAGE\n WIN FREE MUSHROOMS","MENTION US","MENTION US ON TWITTER\n WIN FREE MUSHROOMS","HOLY PLATFORM","X2 MUSHROOM BAR FILL RATE", "MUSHROOMS!","HOLY PACK","DAY BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA",
		"MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& REMOVE ADS", "RESET"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table when the stored language code is
	/// "TR".
	/// </summary>
	private string[] langTR = new string[]{"","OYUNA BAŞLA!","JENERİK","MARKET","İSTATİSTİK","İSTATİSTİK","EN UZUN YOLCULUK","TRİP DÜNYASINDAKİ EN UZUN KOŞU","TRİP DÜNYASINDA TOPLANAN MANTAR","GÖREVLER","TEKRAR DENE","BİTTİ!","[X]. GÜN","SEVİYE","KOŞU MESAFESİ:","TOPLANAN:","ÜST SEVİYE!","SONRAKİ GÜN","ARAÇLAR","KOSTÜMLER","MANTAR AL","BEDAVA MANTAR","SATIN AL","GİY","ÇIKAR","ALINDI", "VİTAMİN","ANINDA TRİP!","TRİP AURASI","TRİPTE KORUMA SAĞLAR.","MIKNATIS","MANTAR MIKNATISI!","ANAHTAR","KASALARI AÇAR","KUTSAL TRİP","TRİP DÜNYASINDA X2 MANTAR","KAHVE","MANTAR BARINI 30 SANİYELİĞİNE \n DURDURUR",
		"PUNK FUKKO","HAYATTAYIM!","AT KAFASI","BEYGİR GÜCÜÜÜÜ!","HIPSTER FUKKO","BU DÜNYA İÇİN FAZLA COOL","DART FUKKO","DART BİR TARAF SEZİNLEDİM SENDE","VALERIYA","BU DÜNYA İÇİN FAZLA TATLI", "OKLARA DOKUNARAK HAREKET ET", "ZIPLAMAK İÇİN DÜĞMEYE DOKUN", "STRESLİSİN. MANTAR YİYİP RAHATLA\n VE BARI DOLDUR", "MANTAR BARI ZAMANLA BOŞALIYOR.\n BUNU DURDURMAK İÇİN KAHVE İÇ","İKİ KEZ ZIPLAMAK İÇİN\n İKİ KEZ DOKUN", "KAFASININ ÜSTÜNE ZIPLA\n VE ONU YERE SER", "KASALARI AÇMAK İÇİN\n ANAHTAR KULLAN", "MANTAR BARI DOLDUĞUNDA\n TRİP DÜNYASINA GİRECEKSİN", "ZIPLAMAK İÇİN EKRANA DOKUN\n SÜZÜLMEK İÇİN BASILI TUT",
		"DÜŞMANLARIN VE ENGELLERİN\n ÜSTÜNDEN ATLA & \nPATRONA YAKALANMA", "GÖREVLERİ TAMAMLA \nSEVİYE ATLA\n MANTAR BONUSUNU KAP", "DAHA FAZLASI İÇİN MARKETE GİR", "DİL SEÇİMİ","GERİ","DEVAM", "O KADAR MANTARIN YOK.","BAŞLANGIÇ PAKETİ","5000 MANTAR!","SÜPER PAKET","12.500 MANTAR","MEGA PAKET","30.000 MANTAR","ULTRA PAKET","100.000 MANTAR","PUAN VER","OYUNUMUZA PUAN VER,\n BEDAVA MANTARLARI KAP","BEĞEN","FACEBOOK SAYFAMIZI BEĞEN,\n BEDAVA MANTAR KAZAN","BAHSET","TWİTTER'DA BİZDEN BAHSET,\n BEDAVA MANTAR KAZAN","KUTSAL PLATFORM",
		"MANTAR BARI X2 DAHA HIZLI DOLAR","MANTAR!","KUTSAL PAKET","GÜN BONUSU","ZOMBİ FUKKO","BEYİN YEMEK HAFIZAYA İYİ GELİR.", "KIRMIZI KAFA", "RUSSULA EMETICA","ANA MENÜ","ATLA","GÖREVİ ATLAMAK ISTEDİĞİNDEN EMİN MİSİN?", "& REKLAMI KAPATMA", "SIFIRLA"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table for the code "IT".
	/// </summary>
	private string[] langIT = new string[]{"","INIZIA A FARE BOOM!","CREDITS","NEGOZIO","STATISTICHE","STATISTICHE","SERIE PIU LUNGA","MIGLIORE CORSA NEL MONDO DEI SOGNI","QUANTITÀ MASSIMA DI FUNGHI RACCOLTI NEL MONDO DEI SOGNI","MISSIONI","RIPROVA","FINE!","GIORNO [X]","LIVELLO","IL TUO SOGNO:","RACCOLTI:","LIVELLO SUCCESSIVO!","INDOMANI","STRUMENTI","COSTUMI","OTTIENI FUNGHI","FUNGHI GRATIS","ACQUISTA","EQUIPAGGIA","DISEQUIPAGGIA","POSSEDUTE","VITAMINA","CORSA DEI SOGNI IMMEDIATA","AURA DEI SOGNI","PROTEZIONE SINGOLA \nNEL MONDO DEI SOGNI","CALAMITA","CALAMITA PER FUNGHI!","CHIAVE",
		"SBLOCCA UNA CRIPTA","FUNGHI SANTI","X2 FUNGHI NEL MONDO DEI SOGNI","CAFFÈ","CONGELA LA BARRA DEI FUNGHI \nPER 30 SECONDI","FUKKO PUNK","SONO VIVO!","SIG. CAVALLO","SÌ, POTERE EQUINO!","FUKKO HIPSTER","TROPPO COOL PER QUESTO MONDO","FUKKO DART","LATO DART CHE PERCEPISCO IN TE","VALERIA","TROPPO SEXY PER QUESTO MONDO","TOCCA LE FRECCE PER MUOVERE","TOCCA IL PULSANTE PER SALTARE", "SEI STRESSATO. MANGIA FUNGHI\n PER RILASSARTI E\n RIEMPI LA BARRA", "LA BARRA DEI FUNGHI SI PROSCIUGA\n NEL TEMPO. BEVI CAFFÈ PER\n CONGELARE LA BARRA","TOCCA DUE VOLTE PER UN\n DOPPIO SALTO","SALTA SULLA SUA TESTA\n E ABBATTILO!","USA UNA CHIAVE PER APRIRE LE CRIPTE",
		"QUANDO LA BARRA DEI FUNGHI\n È PIENA ENTRI NEL\n MONDO DEI SOGNI","TOCCA OVUNQUE PER SALTARE,\n TIENI TOCCATO PER SCIVOLARE","SALTA SUGLI OSTACOLI E NON\n FARTI PRENDERE\n DAL TUO CAPO","COMPLETA LE MISSIONI, PASSA AL\n LIVELLO SUCCESSIVO E\n OTTIENI IL TUO BONUS","VISITA IL NEGOZIO PER ALTRO",
		"SELEZIONA LINGUA","INDIETRO","CONTINUA", "FUNGHI INSUFFICIENTI.","PACCHETTO INIZIALE","5000 FUNGHI!","PACCHETTO SUPER","12.500 FUNGHI!","PACCHETTO MEGA","30.000 FUNGHI!","PACCHETTO ULTRA","100.000 FUNGHI!","VALUTACI","VALUTA IL NOSTRO GIOCO.\n VINCI FUNGHI GRATIS.","MI PIACE","METTI MI PIACE SULLA NOSTRA PAGINA FACEBOOK.\n VINCI FUNGHI GRATIS.","MENZIONACI","MENZIONACI SU TWITTER.\n VINCI FUNGHI GRATIS.","SANTA PIATTAFORMA",
		"x2 VELOCITÀ DI RIEMPIMENTO\n DELLA BARRA DEI FUNGHI","FUNGHI!","PACCHETTO SANTA","GIORNO BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA",
		"MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& RIMUOVERE ANNUNCI", "AZZERA"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table for the code "PO".
	/// </summary>
	private string[] langPO = new string[]{"","COMEÇE A DETONAR!","CRÉDITOS","LOJA","ESTATÍSTICAS","ESTATÍSTICAS","MAIOR SEQUÊNCIA","MELHOR PROVA NO MUNDO DOS SONHOS","MÁXIMO DE COGUMELOS COLETADOS NO MUNDO DOS SONHOS","MISSÕES","RETRY","CONCLUÍDO!","DIA [X]","NÍVEL","SEU SONHO:","COLETADO:","SUBA DE NÍVEL!","PROXIMO DIA","FERRAMENTAS","TRAJES","GANHE COGUMELOS","COGUMELOS GRÁTIS","COMPRAR","EQUIPAR","DESQUIPAR","OBTIDO","VITAMINA","CORRIDA VELOZ DOS SONHOS","AURA DOS SONHOS","PROTEÇÃO EXCLUSIVA NO MUNDO \n DOS SONHOS",
		"IMÃ","IMÃ DO COGUMELO!","CHAVE","ABRA UM COFRE","COGUMELO SAGRADO","X2 COGUMELOS NO MUNDO \n DOS SONHOS","CAFÉ","CONGELA A BARRA DE COGUMELO \nPOR 30 SEGUNDOS","PUNK FUKKO","ESTOU VIVO!","SR. CAVALO","ISSO, CAVALO-VAPOR!","HIPSTER FUKKO","BACANA DEMAIS PARA ESTE MUNDO","DART FUKKO","O LADO OBSCURO QUE SINTO EM VOCÊ","VALÉRIA","SEXY DEMAIS PARA ESTE MUNDO","TOQUE NAS SETAS PARA SE MOVER","TOQUE NO BOTÃO PARA PULAR", 
		"VOCÊ ESTÁ ESTRESSADO.\n COMA COGUMELOS PARA RELAXAR\n E PREENCHER A BARRA","A BARRA DE COGUMELO SE ESGOTA\n COM O TEMPO. BEBA CAFÉ\n PARA CONGELAR A BARRA","TOQUE DUAS VEZES \nPARA UM PULO DUPLO","PULE SOBRE A CABEÇA\n DELE E DERRUBE ELE!","USE UMA CHAVE PARA ABRIR COFRES",
		"QUANDO A BARRA DE COGUMELOS\n ESTÁ CHEIA, VOCÊ ENTRA\n NO MUNDO DOS SONHOS","TOQUE EM QUALQUER\n LUGAR PARA PULAR,\n TOQUE E SEGURE PARA DESLIZAR","PULE SOBRE OBSTÁCULOS\n E NÃO SEJA PEGO\n PELO SEU CHEFE","COMPLETE AS MISSÕES,\n SUBE DE NÍVEL E GANHE\n SEU BÔNUS DE COGUMELO","VISITE A LOJA PARA MAIS",
		"SELECIONAR IDIOMA","VOLTAR","CONTINUAR", "SEM COGUMELOS SUFICIENTES.","KIT DO INICIANTE","5000 MUSHROOMS!","SUPER KIT","12.500 MUSHROOMS","MEGA KIT","30.000 MUSHROOMS","ULTRA KIT","100.000 MUSHROOMS","AVALIE-NOS","AVALIE NOSSO JOGO.\n GANHE COGUMELOS GRÁTIS.","CURTA-NOS","CURTA NOSSA PÁGINA DO FACEBOOK.\n GANHE COGUMELOS GRÁTIS.","FALE SOBRE NOS","FALE SOBRE NOS NO TWITTER.\n GANHE COGUMELOS GRÁTIS.",
		"PLATAFORMA SAGRADA","2x A TAXA DE PREENCHIMENTO \nDA BARRA DE COGUMELOS","COGUMELOS!","SANTA KIT","DIA BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA",
		"MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& REMOVER ANÚNCIOS", "REINICIALIZAR"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table for the code "FR".
	/// </summary>
	private string[] langFR = new string[]{"","FAITES BOUM!","CRÉDITS","SHOP","STATISTIQUES","STATISTIQUES","DURÉE LA PLUS LONGUE","MEILLEURE SÉRIE DANS LE MONDE DE RÊVE","NOMBRE MAXIMAL DE CHAMPIGNONS RAMASSÉS DANS LE MONDE DE RÊVE","MISSIONS","RÉESSAYER","TERMINÉ!","JOUR [X]","NIVEAU","VOTRE RÊVE:","RAMASSÉS:","NIVEAU SUPÉRIEUR!","JOUR SUIVANT","OUTILS","COSTUMES","ACHAT CHAMPIGNONS","CHAMPIGNONS GRATIS","ACHETER","ÉQUIPER","DÉSÉQUIPER","POSSÉDÉ","VITAMINE","COURSE DE RÊVE IMMÉDIATE","AURA DE RÊVE","PROTECTION UNIQUE DANS LE MONDE\n DE RÊVE",
		"AIMANT","AIMANT À CHAMPIGNONS!","CLÉ","DÉVERROUILLE UNE CHAMBRE FORTE","CHAMPIGNONS SACRÉS","DEUX CHAMPIGNONS DANS LE MONDE\n DE RÊVE","CAFÉ","BLOQUE LA BARRE DE CHAMPIGNONS \nPENDANT 30 SECONDES","FUKKO PUNK","JE SUIS EN VIE!","M. CHEVAL","OUAIS, UNE FORCE DE CHEVAL!","FUKKO HIPSTER","PLUS BRANCHÉ QUE BRANCHÉ","DART FUKKO","UNE POINTE DE NOIRCEUR","VALERIYA","TROP SEXY POUR ÊTRE VRAIE","POUR BOUGER, APPUYEZ SUR LES FLÈCHES","POUR SAUTER, APPUYEZ SUR LE BOUTON", 
		"VOUS ÊTES NERVEUX. POUR VOUS\n DÉTENDRE, MANGEZ DES CHAMPIGNONS\n ET FAITES SE REMPLIR LA BARRE","LA BARRE DE CHAMPIGNONS SE \n VIDE AVEC LE TEMPS. POUR LA BLOQUER\n BUVEZ DU CAFÉ","POUR FAIRE UN DOUBLE SAUT,\n APPUYEZ DEUX FOIS","SAUTEZ-LUI DESSUS ET FAITES-LE TOMBER","POUR OUVRIR LES CHAMBRES\n FORTES, UTILISEZ UNE CLÉ",
		"VOUS ENTREZ DANS LE MONDE \nDE RÊVE LORSQUE LA BARRE \nDE CHAMPIGNONS EST PLEINE","POUR SAUTER, APPUYEZ \nN'IMPORTE OÙ. \nPOUR GLISSER, APPUYEZ LONGUEMENT","SAUTEZ PAR-DESSUS LES OBSTACLES\n SANS VOUS FAIRE \nATTRAPER PAR VOTRE CHEF","REMPLISSEZ LES MISSIONS,\n PASSEZ AU NIVEAU SUPÉRIEUR ET \nOBTENEZ VOTRE BONUS DE CHAMPIGNONS","POUR EN SAVOIR PLUS,\n VISITEZ LA BOUTIQUE",
		"SÉLECTIONNER LA LANGUE","RETOUR","CONTINUER", "QUANTITÉ DE CHAMPIGNONS INSUFFISANTE.","PACK DE DÉMARRAGE","5000 CHAMPIGNONS!","SPACK SUPER","12.500 CHAMPIGNONS","PACK MÉGA","30.000 CHAMPIGNONS","PACK ULTRA","100.000 CHAMPIGNONS","NOUS DONNER UNE NOTE","DONNEZ UNE NOTE À NOTRE JEU ET\n REMPORTEZ DES CHAMPIGNONS GRATUITS.","NOUS AIMER","AIMEZ NOTRE PAGE FACEBOOK ET \nREMPORTEZ DES CHAMPIGNONS GRATUITS","NOUS MENTIONNER","MENTIONNEZ-NOUS SUR TWITTER ET\n REMPORTEZ DES CHAMPIGNONS GRATUITS.",
		"PLATE-FORME SACRÉE","DOUBLE REMPLISSAGE DE LA BARRE\n DE CHAMPIGNONS","DES CHAMPIGNONS!","PACK SACRÉE","JOUR BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA", 
		  "MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& SUPPRIMER ANNONCES", "RÉINITIALISER"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table for the code "DE".
	/// </summary>
	private string[] langDE = new string[]{"","LOS GEHT'S!","CREDITS","SHOP","STATISTIK","STATISTIK","LÄNGSTE ERFOLGSSTRÄHNE","BESTER LAUF IN DER TRAUMWELT","MEISTEN PILZE IN DER TRAUMWELT GESAMMELT","MISSIONEN","RETRY","FERTIG!","[X]. TAG","LEVEL","YDEIN TRAUM:","GESAMMELT:","AUFSTEIGEN!","NÄCHSTER TAG","HILFSMITTEL","KOSTÜME","PILZE HOLEN","GRATIS-PILZE","KAUFEN","AUSSTATTEN","ABGEBEN","ERWORBEN","VITAMIN","PROMPTER TRAUMLAUF","TRAUMAURA","EINZELSCHUTZ IN DER TRAUMWELT",
		"MAGNET","PILZMAGNET!","SCHLÜSSEL","ÖFFNET EINEN TRESOR","HEILIGE PILZE","X2 PILZE IN DER TRAUMWELT","KAFFEE","FRIERT DIE PILZBAR \n30 SEKUNDEN LANG EIN","PUNK FUKKO","ICH LEBE!","HERR GAUL","JUHU! PFERDESTÄRKE!","HIPSTER FUKKO","ZU COOL FÜR DIESE WELT","DART FUKKO","DIE DUNKLE SEITE IN DIR","VALERIE","ZU SEXY FÜR DIESE WELT","ZUM BEWEGEN AUF PFEILE TIPPEN","ZUM SPRINGEN AUF BUTTON TIPPEN", 
		"DU BIST GESTRESST. ISS PILZE,\n UM DICH ZU ENTSPANNEN,\n UND FÜLLE DIE BAR","DIE PILZBAR LEERT \nSICH MIT DER ZEIT. TRINKE KAFFEE,\n UM DIE BAR EINZUFRIEREN.","ZUM DOPPELSPRINGEN ZWEIMAL TIPPEN","SPRINGE IHM AUF DEN KOPF \nUND SCHLAGE IHN ZU BODEN!","VERWENDE EINEN SCHLÜSSEL, \nUM TRESORE ZU ÖFFNEN",
		"WENN DIE PILZBAR VOLL IST, \nGELANGST DU IN DIE TRAUMWELT","ZUM SPRINGEN TIPPEN, \nZUM GLEITEN TIPPEN UND HALTEN","SPRINGE ÜBER HINDERNISSE \n& LASS DICH NICHT \nVON DEINEM CHEF ERWISCHEN",
		"ERFÜLLE MISSIONEN, \nSTEIGE AUF UND ERHALTE DEINEN PILZBONUS","MEHR GIBT ES IM SHOP",
		"SPRACHE AUSWÄHLEN","ZURÜCK","WEITER", "DU HAST NICHT GENUG PILZE.","STARTER PAKET","5000 MUSHROOMS!","SUPER PAKET","12.500 MUSHROOMS","MEGA PAKET","30.000 MUSHROOMS","ULTRA PAKET","100.000 MUSHROOMS","BEWERTEN","BEWERTE UNSER SPIEL UND\n\u00A0GEWINNE GRATIS-PILZE.","WERDE UNSER FAN","KLICKE AUF UNSERER\u00A0FACEBOOK-SEITE AUF\n GEFÄLLT MIR UND GEWINNE GRATIS-PILZE.","ERWÄHNE UNS","ERWÄHNE UNS AUF\u00A0TWITTER UND\n GEWINNE GRATIS-PILZE.",
		"HEILIGE PLATTFORM","x2 PILZBAR FÜLLRATE","PILZE!","HEILIGE PAKET","TAG BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA",
		"MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& WERBUNG ENTFERNEN", "ZURÜCKSETZEN"};
	/// <summary>
	/// Same positions as langEN. SetLanguage picks this table for the code "ES".
	/// </summary>
	private string[] langES = new string[]{"","EMPEZAR A BOMBARDEAR!","CRÉDITOS","TIENDA","ESTADÍSTICAS","ESTADÍSTICAS","RACHA MÁS LARGA","MEJOR CERRERA EN EL MUNDO DE LOS SUENOS","CHAMPINONES MÁXIMOS RECOGIDOS EN EL MUNDO DE LOS SUENOS","MISIONES","RETRY","HECHO!","DÍA [X]","NIVEL","U SUENO:","RECOGIDO:","UN NIVEL MÁS!","DÍA SIGUIENTE","HERRAMIENTAS","ROPA","CONSEGUIR CHAMPINONES","CHAMPINONES GRATIS","COMPRAR","EQUIPAR","QUITAR","ADQUIRIDO","VITAMINA","CARRERA DE ENSUENO INSTANTÁNEA","AURA DE SUENO","PROTECCION UNICA EN ELMUNDO \n DE LOS SUENOS",
		"IMÁN","IMÁN DE CHAMPINONES!","LLAVE","DESBLOQUEA UNA CERRADURA","CHAMPINONES SAGRADOS","X2 CHAMPINONES EN EL MUNDO \n DE LOS SUENOS","CAFÉ","CONGELA LA BARRA DE CHAMPINONES DURANTE \n 30 SEGUNDOS","TIPO FUNK","ESTOY VIVO!","SENOR CABALLO","SÍ, CABALLOS DE POTENCIA!","TIPO HIPSTER","DEMASIADO ESTUPENDO PARA ESTE MUNDO","TIPO OSCURO","EL LADO OSCURO QUE EN TI SIENTO","VALERIYA","DEMASIADO SEXY PARA ESTE MUNDO","PULSA LAS FLECHAS PARA MOVER","PULSA EL BOTON PARA SALTAR",
		"SI ESTÁS ESTRESADO, \nCOME CHAMPINONES PARA\n RELAJARTE Y RELLENAR LA BARRA","LA BARRA DE CHAMPINONES \nSE VACÍA AL TIEMPO. \nBEBE CAFÉ PARA CONGELARLA","PULSA DOS VECES PARA HACER UN \nSALTO DOBLE","SÁLTALE EN LA CABEZA Y LIQUÍDALO!","UTILIZA UNA LLAVE PARA ABRIR \nCÁMARAS ACORAZADAS",
		"CUANDO LA BARRA DE CHAMPINONES\n ESTÉ LLENA, ENTRARÁS \nEN EL MUNDO DE LOS SUENOS","PULSA EN CUALQUIER \nLUGAR PARA SALTAR, MANTÉN PULSADO \nPARA PLANEAR","SUPERA LOS OBSTÁCULOS Y \nQUE NO TE ATRAPE TU JEFE","COMPLETA MISIONES, SUBE DE NIVEL \nY CONSIGUE BONUS DE CHAMPINONES","VISITA LA TIENDA PARA MÁS","SELECCIONA IDIOMA","ATRÁS","CONTINUAR", "SIN CHAMPINONES.","PACK DE PRINCIPIANTE","5000 MUSHROOMS!","SUPER PACK","12.500 MUSHROOMS","MEGA PACK","30.000 MUSHROOMS","ULTRA PACK","100.000 MUSHROOMS","VALORANOS","VALORA NUESTRO JUEGO.\n GANA CHAMPINONES GRATIS.","DALE A ME GUSTA","DALE A ME GUSTA EN NUESTRA PÁGINA DE \nFACEBOOK. GANA CHAMPINONES GRATIS.","MENCIONANOS","MENCIONANOS EN\u00A0TWITTER.\n\u00A0GANA CHAMPINONES GRATIS.","PLATAFORMA SAGRADA",
		"x2 RELLENO DE LA BARRA DE CHAMPINONES","CHAMPINONES!","SAGRADA PACK","DÍA BONUS","ZOMBIE FUKKO","RAWR! BRAINS!", "RED CAP", "RUSSULA EMETICA", 
		  "MAIN MENU","SKIP","ARE YOU SURE TO SKIP MISSION FOR [X] MUSHROOMS ?", "& EVITAR LOS ANUNCIOS", "REINICIAR"};

	/// <summary>
	/// One flag per mission slot. CompleteMission sets it to 1 and GetNewForCompleted resets it to
	/// 0. It is never saved, so it guards against double completion only within one run, while
	/// hasDone is the persisted copy.
	/// </summary>
	[HideInInspector]
	public int[] activeMissionsDone = new int[3];

	/// <summary>
	/// Position in Mission.MissionList of the last mission handed out. It is -1 before the first
	/// draw, so the first increment lands on 0, and SaveData stores it under "missionIndex".
	/// </summary>
	private int missionIndex;

	/// <summary>
	/// Always three slots, indexed 0 to 2. The accessors below index it directly, so any slot
	/// argument outside that range throws.
	/// </summary>
	[HideInInspector]
	public ActiveMission[] activeMissions;

	[HideInInspector]
	public bool ShowRate = true;

	[HideInInspector]
	public int CostumeIndex = -1;

	[HideInInspector]
	public bool BuyCostume;

	[HideInInspector]
	public int[] costumeRequiredLevels = new int[]{0,3,7,10,20,30,0};

	/// <summary>
	/// Counts how many times GetNextMission has wrapped past the end of Mission.MissionList. It
	/// multiplies mission targets and is persisted under "levelCycle".
	/// </summary>
	[HideInInspector]
	public int levelCycle;

	int adsRemoved;

	/// <summary>
	/// Writing stores the value in PlayerPrefs immediately. LoadPlayerPreferences sets the backing
	/// field directly instead.
	/// </summary>
	[HideInInspector]
	public int AdsRemoved {
		get { return adsRemoved; }
		set { adsRemoved = value; PlayerPrefs.SetInt("adsRemoved",adsRemoved); }
	}

	/// <summary>
	/// Backing fields for the write-through properties below. LoadPlayerPreferences fills them
	/// directly from PlayerPrefs.
	/// </summary>
	int level;
	int gameCount;
	int dayRecord;
	int magnetCounter;
	int holyPlatformCounter;
	int holyTripCounter;
	int metersRecord;
	int mushroomRecord;
	int totalMushrooms;
	int greenMushrooms;
	/// <summary>
	/// The only counter here that is not persisted. It is reset to 1 on every load.
	/// </summary>
	int retryModifier;

	/// <summary>
	/// Like the sibling properties, the setter updates the field and the PlayerPrefs key together.
	/// This class never calls PlayerPrefs.Save, so writing to disk relies on Unity's own saving.
	/// </summary>
	public int Level {
		get { return level; }
		set { level = value; PlayerPrefs.SetInt("Level",level); }
	}
	public int GameCount {
		get { return gameCount; }
		set { gameCount = value; PlayerPrefs.SetInt("GameCount",gameCount); }
	}
	public int DayRecord {
		get { return dayRecord; }
		set { dayRecord = value; PlayerPrefs.SetInt("DayRecord",dayRecord); }
	}
	public int MetersRecord {
		get { return metersRecord; }
		set { metersRecord = value; PlayerPrefs.SetInt("MetersRecord",metersRecord); }
	}
	public int MagnetCounter {
		get { return magnetCounter; }
		set { magnetCounter = value; PlayerPrefs.SetInt("magnetCounter",magnetCounter); }
	}
	public int HolyPlatformCounter {
		get { return holyPlatformCounter; }
		set { holyPlatformCounter = value; PlayerPrefs.SetInt("holyPlatformCounter",holyPlatformCounter); }
	}
	public int HolyTripCounter {
		get { return holyTripCounter; }
		set { holyTripCounter = value; PlayerPrefs.SetInt("holyTripCounter",holyTripCounter); }
	}

	public int MushroomRecord {
		get { return mushroomRecord; }
		set { mushroomRecord = value; PlayerPrefs.SetInt("MushroomRecord",mushroomRecord); }
	}

	/// <summary>
	/// Has no backing field and reads PlayerPrefs on every get. It returns 1 when the key is
	/// absent, and LoadPlayerPreferences never seeds it.
	/// </summary>
	public int GameDay {
		get { return PlayerPrefs.GetInt("GameDay",1); }
		set { PlayerPrefs.SetInt("GameDay",value); }
	}
	/// <summary>
	/// Negative values are clamped to 0 before storing, so subtracting 30 from 20 stores 0 rather
	/// than -10. SaveData also writes this key.
	/// </summary>
	public int TotalMushrooms {
		get { return totalMushrooms; }
		set { value = value < 0 ? 0 : value; totalMushrooms = value; PlayerPrefs.SetInt("totalMushrooms",totalMushrooms); }
	}
	/// <summary>
	/// Clamped to 0 like TotalMushrooms. A first run starts at 5 because of the seeding in
	/// LoadPlayerPreferences.
	/// </summary>
	public int GreenMushrooms {
		get { return greenMushrooms; }
		set { value = value < 0 ? 0 : value; greenMushrooms = value; PlayerPrefs.SetInt("greenMushrooms",greenMushrooms); }
	}

	/// <summary>
	/// In-memory only; the setter does not touch PlayerPrefs.
	/// </summary>
	public int RetryModifier {
		get { return retryModifier; }
		set { retryModifier = value; }
	}
	/// <summary>
	/// Returns the slot's current entry, so ind must be 0, 1 or 2.
	/// </summary>
	public ActiveMission GetActiveMission(int ind)
	{
		return activeMissions[ind];
	}
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
		LoadPlayerPreferences();

		DebugMissionList();
	}

	/// <summary>
	/// Runs after Awake, so preferences and missions are already loaded when the services start.
	/// </summary>
	void Start () 
	{
		FacebookCombo.init();
		// GetComponent returns null when no GoogleAnalyticsV3 is attached, and the StartSession
		// call then throws.
		googleAnalytics = GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.StartSession();

		// Initializes purchasing with the developer key. The billing-supported event handled below
		// follows from this setup.
		IAP.init(androidDeveloperKey);
		
		// Enable this for Android. Other platforms ignore it by default.
		GoogleIAB.setAutoVerifySignatures( true );
	}
	
	/// <summary>
	/// Subscriptions here are mirrored exactly in OnDisable, so a disabled manager receives no
	/// billing or sign-in callbacks.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupported;
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}
	
	
	// Removes all event handlers
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupported;
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}
	
	/// <summary>
	/// Only logs the result of Play Games sign-in; no game state changes on success.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
		Debug.Log(" Auth Success:"+param);
	}
	
	/// <summary>
	/// Failure is only logged, and nothing retries the sign-in.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
		Debug.Log(" Auth Failed:"+error);
	}
	
	void licenseCheckFailedEvent()
	{
		Debug.Log(" GPGS license failed");
	}

	/// <summary>
	/// Requests product data for every id in IAPids. The callback flips IAPReady, so code that
	/// checks IAPReady sees it true only after the product list has arrived.
	/// </summary>
	void billingSupported()
	{
		IAP.requestProductData(IAPids, IAPids, productList => {
			Debug.Log("product list count:"+productList.Count);
			IAPReady = true;
		});
	}

	/// <summary>
	/// GetInt returns 0 for a missing key, and "rate-owned" is not seeded on load, so this is false
	/// until something stores 1.
	/// </summary>
	public bool IsRated()
	{
		return PlayerPrefs.GetInt("rate-owned") == 1;
	}

	/// <summary>
	/// The ownership checks below all treat 1 as owned. LoadPlayerPreferences seeds each of their
	/// keys to 0 on a first run.
	/// </summary>
	public bool CheckMagnet()
	{
		return PlayerPrefs.GetInt("magnet-owned") == 1;
	}

	public bool CheckAura()
	{
		return PlayerPrefs.GetInt("aura-owned") == 1;
	}

	public bool CheckCoffee()
	{
		return PlayerPrefs.GetInt("coffee-owned") == 1;
	}

	public bool CheckPill()
	{
		return PlayerPrefs.GetInt("pill-owned") == 1;
	}

	public bool CheckKey()
	{
		return PlayerPrefs.GetInt("key-owned") == 1;
	}

	public bool CheckHolyPlatform()
	{
		return PlayerPrefs.GetInt("holyPlatform-owned") == 1;
	}

	public bool CheckHolyTrip()
	{
		return PlayerPrefs.GetInt("holyTrip-owned") == 1;
	}

	/// <summary>
	/// Consumes the aura by clearing its flag. No matching gain method exists in this class.
	/// </summary>
	public void AuraUsed()
	{
		PlayerPrefs.SetInt("aura-owned",0);
	}

	/// <summary>
	/// Coffee, pill and key flags are toggled in pairs: the Used methods store 0 and the Gained
	/// methods store 1.
	/// </summary>
	public void CoffeeUsed()
	{
		PlayerPrefs.SetInt("coffee-owned",0);
	}

	public void CoffeeGained()
	{
		PlayerPrefs.SetInt("coffee-owned",1);
	}

	public void PillUsed()
	{
		PlayerPrefs.SetInt("pill-owned",0);
	}

	public void PillGained()
	{
		PlayerPrefs.SetInt("pill-owned",1);
	}

	public void KeyUsed()
	{
		PlayerPrefs.SetInt("key-owned",0);
	}

	public void KeyGained()
	{
		PlayerPrefs.SetInt("key-owned",1);
	}

	/// <summary>
	/// Tutorial flags are seeded to 0 on load and flipped to 1 by the matching done method, so each
	/// tutorial reports done once it has been shown.
	/// </summary>
	public bool IsPlatformTutorialDone()
	{
		return PlayerPrefs.GetInt("platformTutorial") == 1;
	}

	public void donePlatformTutorial()
	{
		PlayerPrefs.SetInt("platformTutorial",1);
	}

	public bool IsTripTutorialDone()
	{
		return PlayerPrefs.GetInt("tripTutorial") == 1;
	}

	public void doneTripTutorial()
	{
		PlayerPrefs.SetInt("tripTutorial",1);
	}

	/// <summary>
	/// Stores 1 for on and 0 for off. LoadPlayerPreferences seeds 1, so sound starts on.
	/// </summary>
	public void SetSound(bool on)
	{
		PlayerPrefs.SetInt("sound",on ? 1 : 0);
	}

	public bool GetSound()
	{
		return PlayerPrefs.GetInt("sound") == 1;
	}

	/// <summary>
	/// Seeds or reads every persisted value, picks a language, restores or builds the missions and
	/// then saves them. It runs from Awake, and each call counts as one more game.
	/// </summary>
	public void LoadPlayerPreferences()
	{
		// The first launch stores GameCount 1. Later launches add one, so a stored 4 becomes 5.
		if(!PlayerPrefs.HasKey("GameCount"))
		{
			GameCount = 1;
		}
		else
		{
			// Reads into the field first so the property setter below can add one and write the
			// result back.
			gameCount = PlayerPrefs.GetInt ("GameCount");
			GameCount = gameCount + 1;
		}

		if(PlayerPrefs.HasKey("totalMushrooms"))
		{
			totalMushrooms = PlayerPrefs.GetInt ("totalMushrooms");
		}
		else
		{
			totalMushrooms = 0;
			PlayerPrefs.SetInt("totalMushrooms",totalMushrooms);
		}

		if(PlayerPrefs.HasKey("greenMushrooms"))
		{
			greenMushrooms = PlayerPrefs.GetInt ("greenMushrooms");
		}
		else
		{
			// A first run grants 5 green mushrooms and writes the key so later loads take the read
			// branch.
			greenMushrooms = 5;
			PlayerPrefs.SetInt("greenMushrooms",greenMushrooms);
		}
		

		// Not persisted, so every session starts with a modifier of 1.
		retryModifier = 1;

		// Each counter block below reads the stored value when the key exists. Otherwise it sets 0
		// and writes the key, so later HasKey checks succeed.
		if(!PlayerPrefs.HasKey("magnetCounter"))
		{
			magnetCounter = 0;
			PlayerPrefs.SetInt("magnetCounter",0);
		}
		else
		{
			magnetCounter = PlayerPrefs.GetInt("magnetCounter");
		}

		if(!PlayerPrefs.HasKey("holyTripCounter"))
		{
			holyTripCounter = 0;
			PlayerPrefs.SetInt("holyTripCounter",0);
		}
		else
		{
			holyTripCounter = PlayerPrefs.GetInt("holyTripCounter");
		}

		if(!PlayerPrefs.HasKey("holyPlatformCounter"))
		{
			holyPlatformCounter = 0;
			PlayerPrefs.SetInt("holyPlatformCounter",0);
		}
		else
		{
			holyPlatformCounter = PlayerPrefs.GetInt("holyPlatformCounter");
		}

		if(!PlayerPrefs.HasKey("Level"))
		{
			level = 0;
			PlayerPrefs.SetInt("Level",level);
		}
		else
		{
			level = PlayerPrefs.GetInt("Level");
		}

		if(!PlayerPrefs.HasKey("adsRemoved"))
		{
			adsRemoved = 0;
			PlayerPrefs.SetInt("adsRemoved",adsRemoved);
		}
		else
		{
			adsRemoved = PlayerPrefs.GetInt("adsRemoved");
		}

		if(!PlayerPrefs.HasKey("DayRecord"))
		{
			dayRecord = 0;
			PlayerPrefs.SetInt("DayRecord",dayRecord);
		}
		else
		{
			dayRecord = PlayerPrefs.GetInt("DayRecord");
		}

		if(!PlayerPrefs.HasKey("MetersRecord"))
		{
			metersRecord = 0;
			PlayerPrefs.SetInt("MetersRecord",metersRecord);
		}
		else
		{
			metersRecord = PlayerPrefs.GetInt("MetersRecord");
		}

		if(!PlayerPrefs.HasKey("MushroomRecord"))
		{
			mushroomRecord = 0;
			PlayerPrefs.SetInt("MushroomRecord",mushroomRecord);
		}
		else
		{
			mushroomRecord = PlayerPrefs.GetInt("MushroomRecord");
		}

		// Sound defaults to on; GetSound would otherwise read a missing key as 0.
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);
		}

		// A fresh install starts at 0. The first GetNextMission call raises it to 1 before any
		// target is scaled.
		if(!PlayerPrefs.HasKey("levelCycle"))
		{
			levelCycle = 0;
			PlayerPrefs.SetInt("levelCycle",levelCycle);
		}
		else
		{
			levelCycle = PlayerPrefs.GetInt("levelCycle");
		}

		// GetInt already returns 0 for missing keys. Writing the flags creates the keys
		// explicitly.
		if(!PlayerPrefs.HasKey("platformTutorial"))
		{
			PlayerPrefs.SetInt("platformTutorial",0);
		}

		if(!PlayerPrefs.HasKey("tripTutorial"))
		{
			PlayerPrefs.SetInt("tripTutorial",0);
		}

		if(!PlayerPrefs.HasKey("tripTutorial"))
		{
			PlayerPrefs.SetInt("tripTutorial",0);
		}

		if(!PlayerPrefs.HasKey("coffee-owned"))
		{
			PlayerPrefs.SetInt("coffee-owned",0);
		}

		if(!PlayerPrefs.HasKey("key-owned"))
		{
			PlayerPrefs.SetInt("key-owned",0);
		}

		if(!PlayerPrefs.HasKey("pill-owned"))
		{
			PlayerPrefs.SetInt("pill-owned",0);
		}

		if(!PlayerPrefs.HasKey("aura-owned"))
		{
			PlayerPrefs.SetInt("aura-owned",0);
		}

		if(!PlayerPrefs.HasKey("holyPlatform-owned"))
		{
			PlayerPrefs.SetInt("holyPlatform-owned",0);
		}

		if(!PlayerPrefs.HasKey("holyTrip-owned"))
		{
			PlayerPrefs.SetInt("holyTrip-owned",0);
		}

		if(!PlayerPrefs.HasKey("magnet-owned"))
		{
			PlayerPrefs.SetInt("magnet-owned",0);
		}

		if(!PlayerPrefs.HasKey("darth-owned"))
		{
			PlayerPrefs.SetInt("darth-owned",0);
		}

		if(!PlayerPrefs.HasKey("hipster-owned"))
		{
			PlayerPrefs.SetInt("hipster-owned",0);
		}

		if(!PlayerPrefs.HasKey("horse-owned"))
		{
			PlayerPrefs.SetInt("horse-owned",0);
		}

		if(!PlayerPrefs.HasKey("punk-owned"))
		{
			PlayerPrefs.SetInt("punk-owned",0);
		}

		if(!PlayerPrefs.HasKey("woman-owned"))
		{
			PlayerPrefs.SetInt("woman-owned",0);
		}

		// The default costume starts owned and active, unlike the other costumes, which are seeded
		// as not owned.
		if(!PlayerPrefs.HasKey("original-owned"))
		{
			PlayerPrefs.SetInt("original-owned",1);
		}

		if(!PlayerPrefs.HasKey("active-costume"))
		{
			PlayerPrefs.SetString("active-costume","original");
		}

		// Only when no language is stored: maps the system language name to a two-letter code, and
		// anything unlisted falls back to "EN". For example, a device set to Portuguese stores
		// "PO".
		if(!PlayerPrefs.HasKey("language"))
		{
			string systemLanguage = Application.systemLanguage.ToString();
			string systemLang = "EN";
			if(systemLanguage == "Turkish") {
				systemLang = "TR";
			} else if(systemLanguage == "French") {
				systemLang = "FR";
			} else if(systemLanguage == "German") {
				systemLang = "DE";
			} else if(systemLanguage == "Italian") {
				systemLang = "IT";
			} else if(systemLanguage == "Portuguese") {
				systemLang = "PO";
			} else if(systemLanguage == "Spanish") {
				systemLang = "ES";
			}
			PlayerPrefs.SetString("language",systemLang);
		}
		// The presence of "missionIndex" alone decides whether the three slots are rebuilt from
		// their mission_i_* keys or drawn fresh.
		activeMissions = new ActiveMission[3];
		if(PlayerPrefs.HasKey("missionIndex"))
		{
			missionIndex = PlayerPrefs.GetInt("missionIndex");
			for(int i = 0;i<3;i++)
			{
				ActiveMission m = new ActiveMission();
				m.missionID = PlayerPrefs.GetInt("mission_"+i+"_ID");
				m.number = PlayerPrefs.GetInt("mission_"+i+"_number");
				m.temp = PlayerPrefs.GetInt("mission_"+i+"_temp");
				m.hasTemp = PlayerPrefs.GetInt("mission_"+i+"_hasTemp");
				m.hasDone = PlayerPrefs.GetInt("mission_"+i+"_hasDone");
				activeMissions[i] = m;
			}
		}
		else
		{
			// Starting at -1 makes the first GetNextMission call use list position 0 and start the
			// first cycle.
			missionIndex = -1;
			for(int i = 0;i<3;i++)
			{
				activeMissions[i] = GetNextMission();
			}
		}

		// SetLanguage runs after the language key is guaranteed to exist. SaveData then writes
		// "missionIndex", so the next launch takes the restore branch.
		SetLanguage();
		SaveData();

		// Play Games is initialized here, and authentication is deferred to a coroutine.
		PlayGameServices.enableDebugLog(true);
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
		StartCoroutine(GoogleLogin());
	}

	IEnumerator GoogleLogin()
	{
		// Waits for one fixed-update step after init before asking Play Games to authenticate.
		yield return new WaitForFixedUpdate();
		PlayGameServices.authenticate();
	}

	/// <summary>
	/// Maps the stored language code to its table. Codes other than the seven listed leave lang
	/// unchanged.
	/// </summary>
	void SetLanguage()
	{
		string _lang = PlayerPrefs.GetString("language");
		if(_lang == "EN")
		{
			lang = langEN;
		}
		else if(_lang == "TR")
		{
			lang = langTR;
		}
		else if(_lang == "IT")
		{
			lang = langIT;
		}
		else if(_lang == "PO")
		{
			lang = langPO;
		}
		else if(_lang == "FR")
		{
			lang = langFR;
		}
		else if(_lang == "DE")
		{
			lang = langDE;
		}
		else if(_lang == "ES")
		{
			lang = langES;
		}
	}

	/// <summary>
	/// Stores the new code and reapplies the table. GetMissionText reads the stored code on each
	/// call, so mission texts switch at once too.
	/// </summary>
	public void ChangeLanguage(string l)
	{
		PlayerPrefs.SetString("language",l);
		SetLanguage();
	}

	/// <summary>
	/// Writes the mushroom total, all five fields of each mission slot and missionIndex. Other
	/// counters are not written here because their setters already persist them.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt("totalMushrooms",totalMushrooms);

		for(int i = 0;i<3;i++)
		{
			PlayerPrefs.SetInt("mission_"+i+"_ID",activeMissions[i].missionID);
			PlayerPrefs.SetInt("mission_"+i+"_number",activeMissions[i].number);
			PlayerPrefs.SetInt("mission_"+i+"_temp",activeMissions[i].temp);
			PlayerPrefs.SetInt("mission_"+i+"_hasTemp",activeMissions[i].hasTemp);
			PlayerPrefs.SetInt("mission_"+i+"_hasDone",activeMissions[i].hasDone);
		}
		PlayerPrefs.SetInt("missionIndex",missionIndex);
	}

	/// <summary>
	/// Adds inc to a slot's progress, persists only that slot's temp key and refreshes the UI, then
	/// returns the new total. A GameObject named "UI Controller" with a UIController must exist,
	/// because Find returns null otherwise.
	/// </summary>
	public int ChangeTemp(int ind,int inc)
	{
		activeMissions[ind].temp += inc;
		PlayerPrefs.SetInt("mission_"+ind+"_temp",activeMissions[ind].temp);
		GameObject.Find("UI Controller").GetComponent<UIController>().SetTemp(ind);
		return activeMissions[ind].temp;
	}

	/// <summary>
	/// Advances through Mission.MissionList in a ring. For example, with 10 entries and
	/// missionIndex 9, the next value 10 wraps to 0 and levelCycle rises by one. The very first
	/// call from -1 also reaches 0 and starts cycle 1.
	/// </summary>
	private ActiveMission GetNextMission()
	{
		missionIndex++;
		if(missionIndex % Mission.MissionList.Length == 0)
		{
			missionIndex = 0;
			levelCycle++;
			PlayerPrefs.SetInt("levelCycle",levelCycle);
		}
		// Skips any candidate whose missionID already sits in a slot, so no two slots share an id.
		// Each skip can wrap and raise levelCycle the same way.
		while(FindMissionIndex(Mission.MissionList[missionIndex].mission.missionID) >= 0)
		{
			missionIndex++;
			if(missionIndex % Mission.MissionList.Length == 0)
			{
				missionIndex = 0;
				levelCycle++;
				PlayerPrefs.SetInt("levelCycle",levelCycle);
			}
		}
		PlayerPrefs.SetInt("missionIndex",missionIndex);
		ActiveMission m = new ActiveMission();
		m.missionID = Mission.MissionList[missionIndex].mission.missionID;
		// Mission id 9 keeps its listed number as an hour. Others are scaled by the cycle, so a
		// listed 5 becomes 10 in cycle 2, while id 9 with 14 stays 14 and shows as "14:00 -
		// 15:00".
		if(m.missionID != 9) // USE HOUR
			m.number = Mission.MissionList[missionIndex].number * levelCycle;
		else
			m.number = Mission.MissionList[missionIndex].number;
		// A new mission starts with no progress and not done, and takes its hasTemp from the list
		// definition.
		m.temp = 0;
		m.hasTemp = Mission.MissionList[missionIndex].mission.hasTemp;
		m.hasDone = 0;
		return m;
	}

	/// <summary>
	/// Takes the mission's text for the stored language from Mission.CoreList, then fills in "[X]"
	/// with either the target count or an hour range.
	/// </summary>
	public string GetMissionText(int ind)
	{
		string _lang = PlayerPrefs.GetString("language");
		string txt = string.Empty;
		if(_lang == "EN")
			txt = Mission.CoreList[activeMissions[ind].missionID].textEN;
		else if(_lang == "TR")
			txt = Mission.CoreList[activeMissions[ind].missionID].textTR;
		else if(_lang == "IT")
			txt = Mission.CoreList[activeMissions[ind].missionID].textIT;
		else if(_lang == "PO")
			txt = Mission.CoreList[activeMissions[ind].missionID].textPO;
		else if(_lang == "FR")
			txt = Mission.CoreList[activeMissions[ind].missionID].textFR;
		else if(_lang == "DE")
			txt = Mission.CoreList[activeMissions[ind].missionID].textDE;
		else if(_lang == "ES")
			txt = Mission.CoreList[activeMissions[ind].missionID].textES;
		// Mission id 9 gets an hour range; every other id gets its plain number.
		if(activeMissions[ind].missionID != 9) // USE HOUR
			txt = PutTheNumber(txt,activeMissions[ind].number);
		else
			txt = PutTheHour(txt,activeMissions[ind].number);
		
		return txt;
	}

	/// <summary>
	/// Replaces every "[X]" in the text. For example, "[X]" with 25 gives "25".
	/// </summary>
	private string PutTheNumber(string t,int n)
	{
		return t.Replace("[X]",""+n);
	}

	/// <summary>
	/// Builds an hour range with no wrap past midnight: 14 gives "14:00 - 15:00", and 23 gives
	/// "23:00 - 24:00".
	/// </summary>
	private string PutTheHour(string t,int n)
	{
		return t.Replace("[X]",n+":00 - "+(n+1)+":00");
	}

	/// <summary>
	/// Checks all three slots and keeps the last match, so the result is the highest matching slot
	/// or -1 when no slot holds mID.
	/// </summary>
	public int FindMissionIndex(int mID)
	{
		int ind = -1;
		for(int i = 0;i<3;i++)
		{
			ind = activeMissions[i].missionID == mID ? i : ind;
		}
		return ind;
	}

	/// <summary>
	/// The mission must be active, and the in-session flag stops a second completion of the same
	/// slot. SaveData persists hasDone before the analytics event and the UI coroutine run.
	/// </summary>
	public void CompleteMission(int mID)
	{
		int ind = FindMissionIndex(mID);

		if(activeMissionsDone[ind] == 1)
			return;

		activeMissionsDone[ind] = 1;
		activeMissions[ind].hasDone = 1;

		SaveData();

		// The label is a running mission number across cycles. With 10 list entries, levelCycle 2
		// and missionIndex 3, it reads "13".
		googleAnalytics.LogEvent (new EventHitBuilder()
		                          .SetEventCategory("Mission").SetEventAction ("Copmlete")
		                          .SetEventLabel ((missionIndex+(levelCycle -1) * Mission.MissionList.Length).ToString())
		                          );

		StartCoroutine(GameObject.Find("UI Controller").GetComponent<UIController>().ShowMissionComplete(ind,activeMissions[ind]));
	}

	/// <summary>
	/// The completed slot still holds its old id while GetNextMission runs, so the skip loop can't
	/// hand back that same mission. The result replaces the slot and is saved at once.
	/// </summary>
	public ActiveMission GetNewForCompleted(int completedIndex)
	{
		activeMissionsDone[completedIndex] = 0;
		ActiveMission m = GetNextMission();
		activeMissions[completedIndex] = m;
		SaveData();
		return m;
	}

	/// <summary>
	/// Logs every entry of Mission.MissionList, numbered from 1, in the stored language. It uses
	/// the same number or hour formatting as GetMissionText.
	/// </summary>
	public void DebugMissionList()
	{
		int n = 1;
		foreach(MissionListItem mli in Mission.MissionList)
		{
			string _lang = PlayerPrefs.GetString("language");
			string txt = string.Empty;
			if(_lang == "EN")
				txt = Mission.CoreList[mli.mission.missionID].textEN;
			else if(_lang == "TR")
				txt = Mission.CoreList[mli.mission.missionID].textTR;
			else if(_lang == "IT")
				txt = Mission.CoreList[mli.mission.missionID].textIT;
			else if(_lang == "PO")
				txt = Mission.CoreList[mli.mission.missionID].textPO;
			else if(_lang == "FR")
				txt = Mission.CoreList[mli.mission.missionID].textFR;
			else if(_lang == "DE")
				txt = Mission.CoreList[mli.mission.missionID].textDE;
			else if(_lang == "ES")
				txt = Mission.CoreList[mli.mission.missionID].textES;

			if(mli.mission.missionID != 9) // USE HOUR
				txt = PutTheNumber(txt,mli.number);
			else
				txt = PutTheHour(txt,mli.number);
			Debug.Log(n+". "+txt);
			n++;
		}
	}

	/// <summary>
	/// Returns the English table itself rather than a copy, whatever language is active, so changes
	/// made by a caller alter langEN.
	/// </summary>
	public string[] GetLangEN()
	{
		return langEN;
	}
}
